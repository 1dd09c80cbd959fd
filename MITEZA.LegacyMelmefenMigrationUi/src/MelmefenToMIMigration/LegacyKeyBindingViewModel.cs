/*
 * One failed key binding as read from the migration JSON, with properties matching its name, type
 * and keyMask fields.
 */
using System;

namespace MITEZA.LegacyMelmefenMigrationUi.MelmefenToMIMigration
{
    internal class LegacyKeyBindingViewModel
    {
        #region Properties

        public string Name { get; set; }
        public FENDALIO.Interfaces.MigrationType Type { get; set; }
        public string KeyMask { get; set; }

        #endregion Properties
    }
}
