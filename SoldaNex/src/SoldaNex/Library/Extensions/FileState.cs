namespace SoldaNex.Library.Extensions
{
    /// <summary>
    /// Fournit l'état d'un fichier
    /// </summary>
    public enum FileState
    {
        /// <summary>
        /// Etat ouvert
        /// </summary>
        Open,
        /// <summary>
        /// Etat fermé
        /// </summary>
        Closed,
        /// <summary>
        /// Etat en cours d'utilisation
        /// </summary>
        InUses
    }
}
