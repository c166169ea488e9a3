/*
 * Writes the converted DBC results into the import target. Distribute reports progress, then
 * builds a BusImportMapping for a SystemValue target and passes it to UpdateHelper.Update.
 */
using System.Diagnostics.CodeAnalysis;
using torneTec.SystemDesk.Entities.Systems;
using torneTec.SystemDesk.ImportExportBasics;
using torneTec.SystemDesk.ImportExportBasics.ImportWizard;
using torneTec.SystemDesk.Plugins.ImportExport.BusImExportHelper;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Internal
{
    public class DbcDistributor : DataDistributor
    {
        public DbcDistributor(IntermediateResults results, ImportBase parent)
            : base(results, parent)
        {}

        ////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Distributes the conversion results.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////
        public override bool Distribute()
        {
            parent.DoProgressImport();

            // Any target that is not a SystemValue returns false and leaves the results untouched.
            if (parent.ImportTarget is SystemValue)
            {
                // The mapping is created once from RootSystem and the target, then stored on the
                // shared results, so a repeated Distribute reuses it.
                if (DbcResults.BusImportMapping == null)
                {
                    DbcResults.BusImportMapping = new BusImportMapping(DbcResults.RootSystem, (SystemValue)parent.ImportTarget);
                }

                UpdateHelper.Update(DbcResults.BusImportMapping);

                return true;
            }

            return false;
        }

        /// <summary>
        /// The "as" cast yields null if the shared results are not DbcIntermediateResults.
        /// </summary>
        internal DbcIntermediateResults DbcResults
        {
            get
            {
                return intermediateResults as DbcIntermediateResults;
            }
        }
    }
}
