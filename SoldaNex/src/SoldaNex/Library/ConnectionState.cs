namespace SoldaNex.Library
{
    /// <summary>
    /// Etat de la Connection du client
    /// </summary>
    public enum ConnectionState
    {
        /// <summary>
        /// Déconnécté
        /// </summary>
        Disconnected = 0x0,
        /// <summary>
        /// Etat intermédiaire au moment de la connection
        /// </summary>
        Connecting = 0x1,
        /// <summary>
        /// Connecté
        /// </summary>
        Connected = 0x2
    }
}
