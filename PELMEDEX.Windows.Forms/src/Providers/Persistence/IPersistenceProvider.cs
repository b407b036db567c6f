using System;

namespace PELMEDEX.Windows.Forms.Providers.Persistence
{
    /// <summary>
    /// Loads and saves the state of a form's controls, stored under the form's name.
    /// </summary>
    public interface IPersistenceProvider
    {
        /// <summary>
        /// Replaces data with the state stored for its control under parentName; false when
        /// nothing is stored.
        /// </summary>
        bool LoadState(String parentName, ref StatePersistenceData data);

        /// <summary>
        /// Stores data under parentName, replacing the state stored for the same control.
        /// </summary>
        void SaveState(String parentName, StatePersistenceData data);
    }
}
