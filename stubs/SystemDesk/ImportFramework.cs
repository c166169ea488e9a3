// Stand-in for the SystemDesk host: its import framework, through which it runs an import plug-in.
using System.Windows.Forms;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.MessageHelper;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.ImportExportBasics.ImportWizard;

namespace torneTec.SystemDesk.ImportExportBasics.ImportWizard
{
    /// <summary>
    /// The host's manager of the import wizard's dialogs.
    /// </summary>
    public class RpDialogManager
    {
    }
}

namespace torneTec.SystemDesk.ImportExportBasics
{
    /// <summary>
    /// Base of an import plug-in: converts files, shows the results and distributes them into the import target.
    /// </summary>
    public abstract class ImportBase
    {
        protected ConverterBase converter;
        protected DataDistributor distributor;
        protected IntermediateResultViewer resultViewer;
        protected OpenFileDialog importFileSelector = new OpenFileDialog { Multiselect = true };
        protected string caption;
        protected string description;
        protected string statusLineText;
        protected string toolTip;
        protected string name;

        /// <summary>
        /// Gets or sets the element the import goes into; set by the host.
        /// </summary>
        public BaseElement ImportTarget { get; set; }

        public RpDialogManager RpDialogManager { get; } = new RpDialogManager();

        public string Name
        {
            get { return name; }
        }

        public string Caption
        {
            get { return caption; }
        }

        /// <summary>
        /// Advances the host's progress display; this host has none.
        /// </summary>
        public void DoProgressImport()
        {
        }

        /// <summary>
        /// Submits a message of this import to the host's message log.
        /// </summary>
        public void SubmitMessage(RawMessage message)
        {
            message.Submit();
        }

        public virtual bool CanImport(BaseElement importTarget, object hint)
        {
            return false;
        }

        /// <summary>
        /// Imports the files the user selects.
        /// </summary>
        public virtual bool DoImport(object hint, out SubmittedMessageAdapter messages)
        {
            messages = new SubmittedMessageAdapter();
            return importFileSelector.ShowDialog() == DialogResult.OK && Import(importFileSelector.FileNames, true);
        }

        /// <summary>
        /// Imports the file (a string) or files (a string array) that the hint names.
        /// </summary>
        public virtual bool DoImportNonInteractive(object hint, out SubmittedMessageAdapter messages)
        {
            messages = new SubmittedMessageAdapter();
            return Import(hint as string[] ?? new[] { hint as string }, false);
        }

        private bool Import(string[] files, bool showResults)
        {
            var results = converter.Import(files);
            if (results == null || (showResults && !resultViewer.ShowResults(results)) || !distributor.Distribute())
            {
                return false;
            }
            results.Clear();
            return true;
        }
    }

    /// <summary>
    /// Converts import files into intermediate results.
    /// </summary>
    public abstract class ConverterBase
    {
        protected ConversionContextBase conversionContext;

        public abstract IntermediateResults Import(string[] importFiles);
    }

    /// <summary>
    /// The state of one conversion.
    /// </summary>
    public abstract class ConversionContextBase
    {
        public IntermediateResults Results { get; set; }

        public abstract void Clear();
    }

    /// <summary>
    /// The results of a conversion before they are distributed.
    /// </summary>
    public abstract class IntermediateResults
    {
        public abstract void Clear();
    }

    /// <summary>
    /// Shows the intermediate results to the user, who accepts or rejects them.
    /// </summary>
    public abstract class IntermediateResultViewer
    {
        public abstract bool ShowResults(IntermediateResults results);
    }

    /// <summary>
    /// Distributes the intermediate results into the import target.
    /// </summary>
    public abstract class DataDistributor
    {
        protected IntermediateResults intermediateResults;
        protected ImportBase parent;

        protected DataDistributor(IntermediateResults results, ImportBase parent)
        {
            intermediateResults = results;
            this.parent = parent;
        }

        public abstract bool Distribute();
    }
}
