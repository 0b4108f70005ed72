using System.Windows.Forms;
using SoldaNex.Library;
using SoldaNex.Library.Extensions;

namespace SoldaNex.Library
{
    /// <summary>
    /// Méthodes de résultat
    /// </summary>
    public enum FormAction
    {
        /// <summary>
        /// Ok
        /// </summary>
        Ok,
        /// <summary>
        /// Annuler
        /// </summary>
        Cancel,
        /// <summary>
        /// Fermer
        /// </summary>
        Closed
    }

    /// <summary>
    /// Mode d'ouverture d'un formulaire
    /// </summary>
    internal enum FormOpenMode
    {
        /// <summary>
        /// Nouvel élément
        /// </summary>
        New,
        /// <summary>
        /// Modification
        /// </summary>
        Edit
    }
}
