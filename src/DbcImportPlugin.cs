/*
 * Import plug-in for DBC files that accepts only SystemValue targets, and only when
 * BusLicenseCheck.BusImportAvailable() returns true. The constructor wires the converter,
 * distributor and result viewer of the base import pipeline around one shared
 * DbcIntermediateResults instance. The target is checked in CanImport and again in both DoImport
 * entry points before the base import runs.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using torneTec.SystemDesk.Core.MessageHelper;
using torneTec.SystemDesk.Core.Messages;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.Systems;
using torneTec.SystemDesk.ImportExportBasics;
using torneTec.SystemDesk.ImportExportBasics.ImportWizard;
using torneTec.SystemDesk.Plugins.ImportExport.BusImExportHelper;
using torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Internal;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport
{
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Import plug-in for DBC files.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////
    public class DbcImportPlugin : ImportBase
    {
        /// <summary>
        /// One instance, created in the constructor, is shared with the distributor and exposed
        /// through DbcResults, so converted data reaches distribution through this object.
        /// </summary>
        protected DbcIntermediateResults intermediateResults;

        public DbcImportPlugin()
            : base()
        {
            // Must be created before the distributor, which receives this reference; reversing the
            // order would pass null to the distributor.
            intermediateResults = new DbcIntermediateResults(this);
            converter = new DbcConverter(this);
            distributor = new DbcDistributor(intermediateResults, this);
            resultViewer = new DbcConversionResultViewer(this);

            importFileSelector.Filter = Properties.Resources.FileFilter;
            caption = Properties.Resources.Caption;
            description = Properties.Resources.Description;
            statusLineText = Properties.Resources.StatusLineText;
            toolTip = Properties.Resources.StatusLineText;
            name = Properties.Resources.PluginName;
        }

        /// <summary>
        /// A null target throws ArgumentNullException; any other target is answered by
        /// IsValidTarget.
        /// </summary>
        public override bool CanImport(BaseElement importTarget, object hint)
        {
            if (importTarget == null)
            {
                throw new ArgumentNullException("importTarget");
            }

            return IsValidTarget(importTarget);
        }

        /// <summary>
        /// A target that is not a SystemValue returns false without calling BusImportAvailable; a
        /// SystemValue target returns whatever that check returns.
        /// </summary>
        internal static bool IsValidTarget(BaseElement importTarget)
        {
            if ((importTarget is SystemValue) == false)
            {
                return false;
            }

            return BusLicenseCheck.BusImportAvailable();
        }

        public override bool DoImport(Object hint, out SubmittedMessageAdapter messages)
        {
            // Unlike CanImport, an invalid target throws here instead of returning false, and
            // base.DoImport is never reached.
            if (!IsValidTarget(ImportTarget))
            {
                throw new ArgumentException("DBC Import started for unsupported target.");
            }

            return base.DoImport(hint, out messages);
        }

        public override bool DoImportNonInteractive(Object hint, out SubmittedMessageAdapter messages)
        {
            if (!IsValidTarget(ImportTarget))
            {
                throw new ArgumentException("DBC Import started for unsupported target.");
            }

            return base.DoImportNonInteractive(hint, out messages);
        }

        internal DbcIntermediateResults DbcResults
        {
            get { return intermediateResults; }
        }
    }
}
