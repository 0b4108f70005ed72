using System;
using System.Windows.Forms;

namespace SoldaNex.Library.Working
{
    /// <summary>
    /// Type de commande à envoyer au serveur (internes)
    /// </summary>
    enum CmdType
    {
        /// <summary>
        /// Join (envoyé au serveur)
        /// </summary>
        Join,
        /// <summary>
        /// Type Mode (envoyé au serveur)
        /// </summary>
        Mode,
        /// <summary>
        /// Quit (envoyé au serveur)
        /// </summary>
        Quit,
        /// <summary>
        /// Part (envoyé au serveur)
        /// </summary>
        Part,
        /// <summary>
        /// Privmsg (envoyé au serveur)
        /// </summary>
        Privmsg
    }
}
