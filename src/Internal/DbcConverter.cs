using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities;
using torneTec.SystemDesk.Entities.Communication;
using torneTec.SystemDesk.Entities.EntityFoundation.Collections;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.TypedElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.Datatype;
using torneTec.SystemDesk.Entities.Topology;
using torneTec.SystemDesk.ImportExportBasics;
using torneTec.DbcParserBridge;
using torneTec.SystemDesk.Plugins.ImportExport.BusImExportHelper;
using torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages;
using torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Properties;
using BusResources = torneTec.SystemDesk.Plugins.ImportExport.BusImExportHelper.Properties.Resources;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Internal
{
    /// <summary>
    ///     This class implements the main functionality of importing DBC.
    /// </summary>
    public class DbcConverter : ConverterBase
    {
        /// <summary>
        /// Result codes returned by the DBC parser.
        /// </summary>
        private enum DBCParserErrorCodes
        {
            /// <summary>
            /// The parser returns a plain int that is cast to this enum, so the member order
            /// defines the code values: DBC_OK is 0, DBC_ERROR is 1, and so on. Reordering the
            /// members would misread every result.
            /// </summary>
            DBC_OK,
            DBC_ERROR,
            DBC_WARNING,
            DBC_ERROR_MEMORY_ALLOCATION_FAILED,
            DBC_ERROR_FILE_COULD_NOT_BE_OPENED_FOR_PARSING,
            DBC_BREAK_BY_USER,
            DBC_EXCEPTION,
            DBC_LANGUAGE_RESOURCE_NOT_FOUND
        }

        /// <summary>
        /// This is the reserved node name. It is removed from the BU_ and receiver lists, and a BO_
        /// that uses it as sender causes that message and its signals to be skipped.
        /// </summary>
        private const string VectorReserved = "Vector__XXX";
        /// <summary>
        /// These are the upper bit lengths GetBaseType uses to choose a base type; each test is
        /// "length &lt;= limit".
        /// </summary>
        private const int TYPE_BOOLEAN_LENGHT = 1;
        private const int TYPE_INT_8_LENGTH = 8;
        private const int TYPE_INT_16_LENGTH = 16;
        private const int TYPE_INT_32_LENGTH = 32;
        private const int TYPE_INT_64_LENGTH = 64;
        /// <summary>
        /// This is the DBC sign value for unsigned signals. Every other value, not only the one for
        /// signed, is treated as signed.
        /// </summary>
        private const int SIGNAL_UNSIGNED_INTEGER = 1;
        private readonly DbcImportPlugin importPlugin;
        /// <summary>
        /// This counts how often each message text was submitted, so repeated texts are logged only
        /// once. Import replaces it, so counts never carry over between imports.
        /// </summary>
        private Dictionary<string, int> errorMessagesCount;
        /// <summary>
        /// The first "Unknown keyword" message is held back here, with later ones attached as
        /// children. Import submits it once after the parse.
        /// </summary>
        private RawMessage unknownKeyWordMessage;
        internal DbcConversionContext Context
        {
            get {
                return conversionContext as DbcConversionContext;
            }
        }
        /// <summary>
        /// Import resets this to true and every SubmitErrorMessage sets it to false. A single error
        /// discards the whole import result, whatever code the parser returns.
        /// </summary>
        private bool conversionValid = true;

        /// <summary>
        ///     Initializes a new instance of the <see cref="DbcConverter" /> class.
        /// </summary>
        /// <param name="importPlugin"> The DBC import plugin. </param>
        public DbcConverter(DbcImportPlugin importPlugin)
        {
            this.importPlugin = importPlugin;
            // The context writes into the plug-in's results object, so the plug-in must have
            // created DbcResults before this constructor runs.
            conversionContext = new DbcConversionContext
            {
                Results = importPlugin.DbcResults
            };

            // The handlers are attached to static DbcBridge events, so each converter instance
            // adds its own set. Every parse then calls the handlers of all instances.
            RegisterCallbacks();
        }

        /// <summary>
        /// A new cluster is created per Import. The Baudrate attribute writes its speed here, and
        /// the null check covers an attribute callback that arrives before any Import.
        /// </summary>
        private CanClusterValue cluster;

        private void RegisterCallbacks()
        {
            DbcBridge.DBC_Callback_BU += OnEcuInstanceCallback_BU;
            DbcBridge.DBC_Callback_BO += OnIPduFrameCallback_BO;
            DbcBridge.DBC_Callback_SG += OnSignalCallback_SG;
            DbcBridge.DBC_Callback_BA += OnAttributeValueCallback_BA;
            DbcBridge.DBC_Callback_ERROR += OnErrorCallback;
            DbcBridge.DBC_Callback_VERSION += OnVersionCallback;
            DbcBridge.DBC_Callback_BA_DEF_DEF += OnAttributeCallback_Ba_Def_Def;
            DbcBridge.DBC_Callback_CM += OnCommentCallback_CM;
            DbcBridge.DBC_Callback_VAL_TABLE += OnCreateValueTableCallback_VAL_TABLE;
            DbcBridge.DBC_Callback_VAL += OnValueTableValue_VAL;
        }

        // Topology
        private CanPhysicalChannelValue channel;

        private CommunicationFolderValue communicationFolder;
        private CommunicationFolderValue frameFolder;
        private CommunicationFolderValue signalIPduFolder;
        private CommunicationFolderValue multiplexedIPduFolder;
        private CommunicationFolderValue iSignalFolder;
        private CommunicationFolderValue systemSignalFolder;

        //Folder access functions
        private static CommunicationFolderValue GetOrCreateFolderByName(CommunicationFolderValue parentFolder, string name)
        {
            // The first child folder with exactly this name is reused. Otherwise a new one is
            // added; a failure to set its name only issues a warning and still returns the folder.
            var result = parentFolder.ContainingFolders.Where(folder => folder.Name == name).FirstOrDefault();
            if (null == result)
            {
                result = parentFolder.AddNewCommunicationFolder();
                CheckResult(result, result.TrySetName(name));
            }
            return result;
        }

        // Import main function
        /// <summary>
        ///     This method overrides the Import-method in the base class.
        /// </summary>
        /// <param name="importFiles"> The files to be imported. </param>
        /// <returns> The created DbcIntermediateResults. </returns>
        public override IntermediateResults Import(string[] importFiles)
        {
            // Progress is reported before the arguments are validated, so the progress display
            // advances even when an ArgumentException follows.
            importPlugin.DoProgressImport();

            // Only the first file is imported. Any further entries in importFiles are ignored.
            if (importFiles == null || importFiles.Length == 0 || importFiles[0] == null)
            {
                throw new ArgumentException("Import called with argument importFiles that is null or empty.");
            }
            // Clear the list of already imported file's names
            conversionContext.Results.Clear();
            // initialize flag = is conversion still valid
            conversionValid = true;
            // Duplicate detection starts empty for each import, so a message suppressed in one run
            // is shown again in the next.
            errorMessagesCount = new Dictionary<string, int>();
            unknownKeyWordMessage = null;
            // init field tempvalues
            Context.BitOrderForward = true;
            Context.VectorReservedBO = false;
            // Create initial topology element - only one cluster is created here
            cluster = Context.DbcResults.RootSystem.HardwareTopology.AddNewCluster<CanClusterValue>();
            // The speed starts at 125000 and stays there unless a Baudrate attribute (BA_ or
            // BA_DEF_DEF_) overrides it during the parse.
            CheckResult(cluster, cluster.TrySetSpeed(125000));
            // The channel must be a CanPhysicalChannelValue, because frame triggerings are later
            // cast to CAN triggerings and given CAN addressing modes.
            channel = (CanPhysicalChannelValue)cluster.AddNewPhysicalChannel();
            communicationFolder = Context.DbcResults.RootSystem.NetworkCommunication.AddNewCommunicationFolder();
            //Create data import dependet names
            string fileName = importFiles[0];
            // The file name is non-null after the check above, but it can be empty, and then the
            // cluster, channel and folder keep their default names.
            if (!string.IsNullOrEmpty(fileName))
            {
                string clusterName;
                try
                {
                    // For example "C:\dbc\Body CAN.dbc" gives ImportedName "Body CAN", then
                    // "Body_CAN" before the C-identifier step. The channel becomes "<its
                    // name>_Body_CAN".
                    clusterName = Path.GetFileNameWithoutExtension(fileName);
                    Context.DbcResults.ImportedName = clusterName;
                    clusterName = clusterName.Replace(" ", "_");
                    clusterName = Namespace.CreateNewDefaultNameCIdentifier(Context.DbcResults.RootSystem.HardwareTopology, string.Empty, clusterName);
                    CheckResult(cluster, cluster.TrySetName(clusterName));
                    CheckResult(channel, channel.TrySetName(channel.Name + "_" + clusterName));
                    CheckResult(communicationFolder, communicationFolder.TrySetName(clusterName));
                    CheckResult(communicationFolder, communicationFolder.TrySetImportedName(clusterName));
                }
                catch
                {
                    // ignored
                }
            }

            // The sub-folders must exist before DbcBridge.DBC_DBCParse runs, because the callbacks
            // add frames, IPdus and signals to them directly.
            frameFolder = GetOrCreateFolderByName(communicationFolder, BusResources.FrameFolderName);
            signalIPduFolder = GetOrCreateFolderByName(communicationFolder, BusResources.SignalIPduFolderName);
            multiplexedIPduFolder = GetOrCreateFolderByName(communicationFolder, BusResources.MultiplexedIPduFolderName);
            iSignalFolder = GetOrCreateFolderByName(communicationFolder, BusResources.ISignalFolderName);
            systemSignalFolder = GetOrCreateFolderByName(communicationFolder, BusResources.SystemSignalFolderName);

            // call function to parse DBC file
            // the callbacks of this converter will be called for data which shall be imported
            importPlugin.DoProgressImport();
            // The parse is synchronous. Every callback below runs inside this call and can stop it
            // by returning false. "ENG" selects the parser's message language, which SubmitMessage
            // relies on when it matches the "Unknown keyword" prefix.
            var resultParser = DbcBridge.DBC_DBCParse(fileName, "ENG");

            // This is submitted even when the import later fails, so the collected parser messages
            // still reach the user.
            if (null != unknownKeyWordMessage)
            {
                // an empty line or something like
                // LF; CR; #------...
                // might cause the parser to return the message 'Unknown keyword ...'
                // we will push this message once per import only
                importPlugin.SubmitMessage(unknownKeyWordMessage);
            }

            // The validity flag is checked before the parser code, so even DBC_OK or DBC_WARNING
            // returns null once any callback reported an error.
            if (!conversionValid)
            {
                Context.Clear();
                return null;
            }
            // DBC_WARNING is handled like DBC_OK: the warnings have already been logged through
            // OnErrorCallback, and the result is kept.
            switch ((DBCParserErrorCodes)resultParser)
            {
                case DBCParserErrorCodes.DBC_OK:
                case DBCParserErrorCodes.DBC_WARNING:
                    // These passes need the complete model, so they run only after the whole file
                    // is parsed. They also read the context maps, so they must run before
                    // Context.Clear.
                    CorrectAllMultiplexedPartInformation();
                    TresosCorrectSignalInstanceNames();
                    Context.Clear();
                    return conversionContext.Results;

                case DBCParserErrorCodes.DBC_ERROR:
                case DBCParserErrorCodes.DBC_ERROR_MEMORY_ALLOCATION_FAILED:
                case DBCParserErrorCodes.DBC_ERROR_FILE_COULD_NOT_BE_OPENED_FOR_PARSING:
                case DBCParserErrorCodes.DBC_BREAK_BY_USER:
                case DBCParserErrorCodes.DBC_EXCEPTION:
                case DBCParserErrorCodes.DBC_LANGUAGE_RESOURCE_NOT_FOUND:
                    SubmitErrorMessage(new ImportNotPossibleMessage(((DBCParserErrorCodes)resultParser).ToString()));
                    break;

                // A code outside the enum still fails the import, with an empty reason text.
                default:
                    SubmitErrorMessage(new ImportNotPossibleMessage(string.Empty));
                    break;
            }

            Context.Clear();
            return null;
        }

        #region CallBackEventHandler

        /// <summary>
        ///     This method is the eventhandler for the "VERSION" callback from the DBCParser.
        ///     The keywords BS_ and BA_DEF_DEF_ are optional and in reality they are never used.
        ///     If there ist a keyword BS_ ignore the value and aktivate the BigEndian-Mode.
        /// </summary>
        /// <param name="version"> The version identifier. </param>
        /// <returns> Operation was performed correctly - else the parser will stop with error message. </returns>
        protected bool OnVersionCallback(string version)
        {
            importPlugin.DoProgressImport();
            try
            {
                return SetDbcVersion(version);
            }
            catch (Exception ex)
            {
                // import failed - return false to terminate parsing
                return SubmitErrorMessage(new ImportNotPossibleMessage(GetExceptionText(ex)));
            }
        }

        /// <summary>
        ///     Handle callback method for an error inside of a .dbc file.
        /// </summary>
        /// <param name="errorCode"> The error code. </param>
        /// <param name="errorMessage"> The error message. </param>
        /// <param name="lineNumber"> The line number where the error occured. </param>
        /// <returns> Operation was performed correctly - else the parser will stop with error message. </returns>
        protected bool OnErrorCallback(int errorCode, string errorMessage, int lineNumber)
        {
            importPlugin.DoProgressImport();
            try
            {
                // Only error code 1 stops the parse and invalidates the import. Every other code
                // becomes a warning that returns true, so parsing continues.
                if (1 == errorCode)
                {
                    return SubmitErrorMessage(new InvalidDbcFileErrorMessage(errorMessage, lineNumber));
                }
                return SubmitWarningMessage(new DbcFileWarningMessage(errorMessage, lineNumber));
            }
            catch (Exception ex)
            {
                // import failed - return false to terminate parsing
                return SubmitErrorMessage(new ImportNotPossibleMessage(GetExceptionText(ex)));
            }
        }

        /// <summary>
        ///     This method is the eventhandler for the "BU" callback from the
        ///     DBCParser.
        /// </summary>
        /// <param name="nodeNames"> Array of all ECU names </param>
        /// <param name="numberOfNodes"> Number of nodes </param>
        /// <returns> Operation was performed correctly - else the parser will stop with error message. </returns>
        protected bool OnEcuInstanceCallback_BU(System.Collections.ArrayList nodeNames, Int32 numberOfNodes)
        {
            importPlugin.DoProgressImport();
            try
            {
                // The reserved node name is removed before ECUs are created, so no ECU, controller
                // or connector is built for it.
                var ecuNames = nodeNames.Cast<string>().Where(ecuName => ecuName != VectorReserved).ToList();
                return CreateEcu(ecuNames);
            }
            catch (Exception ex)
            {
                // import failed - return false to terminate parsing
                return SubmitErrorMessage(new ImportNotPossibleMessage(GetExceptionText(ex)));
            }
        }

        /// <summary>
        ///     This method is the eventhandler for the "BO" callback from
        ///     the DBCParser to create an new IPDu Frame
        /// </summary>
        /// <param name="messageId"> The message id of the message frame. </param>
        /// <param name="messageType"> The message type of the message frame. </param>
        /// <param name="messageName"> The name of the message frame. </param>
        /// <param name="byteCount"> The bytes available for this message frame. </param>
        /// <param name="senderNode"> The sender node. </param>
        /// <returns> Operation was performed correctly - else the parser will stop with error message. </returns>
        protected bool OnIPduFrameCallback_BO(uint messageId, Int32 messageType, string messageName, Int32 byteCount,
            string senderNode)
        {
            importPlugin.DoProgressImport();
            try
            {
                return CreateIPDuFrame(messageName, senderNode, byteCount, messageId);
            }
            catch (Exception ex)
            {
                // import failed - return false to terminate parsing
                return SubmitErrorMessage(new ImportNotPossibleMessage(GetExceptionText(ex)));
            }
        }

        /// <summary>
        ///     This method is the eventhandler for the "SG" callback from the
        ///     DBCParser and calls both CreateSignalDataIn/OutISignal and
        ///     CreateSignalDataIn/OutDataTypeAndImplementationMap to
        ///     create the signals. This is only done when a signal was defined. A signal group may not be active at the moment.
        ///     RECEIVER: "Defines which DBC-tool node is to receive the messages - IPdu - or not receive the messages - Frame -."
        /// </summary>
        /// <param name="signalName"> The signal name. </param>
        /// <param name="signalType"> The signal type. </param>
        /// <param name="modeID"> The slector code. </param>
        /// <param name="bitStart"> The bit start. </param>
        /// <param name="bitCount"> The bit count. </param>
        /// <param name="type"> The byte order. </param>
        /// <param name="sign"> The signed or unsigned flag. </param>
        /// <param name="factor"> The factor. </param>
        /// <param name="offset"> The offset. </param>
        /// <param name="min"> The minimum value. </param>
        /// <param name="max"> The maximum value. </param>
        /// <param name="unit"> The physical unit. </param>
        /// <param name="receiverNames"> The receiving Ecus. </param>
        /// <param name="numberOfReceivers"> The number of receivers. </param>
        /// <returns> Operation was performed correctly - else the parser will stop with error message. </returns>
        protected bool OnSignalCallback_SG(string signalName, Int32 signalType, Int32 modeID, uint bitStart,
            Int32 bitCount, Int32 type,
            Int32 sign, double factor, double offset, double min, double max, string unit, System.Collections.ArrayList receiverNames,
            Int32 numberOfReceivers)
        {
            importPlugin.DoProgressImport();
            try
            {
                var ecuNames = receiverNames.Cast<string>().Where(ecuName => ecuName != VectorReserved).ToList();
                return CreateSignal(ecuNames, signalType, signalName, bitStart, bitCount, type, modeID, sign, factor, offset, min, max, unit);
            }
            catch (Exception ex)
            {
                // import failed - return false to terminate parsing
                return SubmitErrorMessage(new ImportNotPossibleMessage(GetExceptionText(ex)));
            }
        }

        /// <summary>
        ///     This method is the eventhandler for the "BA" callback from the DBCParser. The BA keyword assigns real values to
        ///     the objects in the network (only the originally defined attributes can be used).
        ///     The priority depends on the specific location of the attribute value assignment.
        /// </summary>
        /// <param name="attributeName"> The attribute name. </param>
        /// <param name="messageId"> The id of the attributed message. </param>
        /// <param name="intValue"> The attribut's value as number. </param>
        /// <returns> Operation was performed correctly - else the parser will stop with error message. </returns>
        protected bool OnAttributeValueCallback_BA(int valueType, int objectType, string attributeName,
            string signalName, uint messageId, string nodeName, string envVarName, string /* name value */stringValue,
            int /* value */intValue, double /* value2 */doubleValue)
        {
            importPlugin.DoProgressImport();
            try
            {
                // Only intValue is forwarded. The string and double values, and the signal, node
                // and object type arguments, are not used by any handled attribute.
                return CreateAttributeBa(attributeName, messageId, intValue);
            }
            catch (Exception ex)
            {
                // import failed - return false to terminate parsing
                return SubmitErrorMessage(new ImportNotPossibleMessage(GetExceptionText(ex)));
            }
        }

        /// <summary>
        ///     This method is the eventhandler for the "BA_DEF_DEF_" callback from the DBCParser. With this keyword a default
        ///     value is assigned to an attribute name
        /// VALUE_TYPE determine the data type of attribute
        ///     ------ = Undefined
        ///     0 = Integer
        ///     1 = Float
        ///     2 = String
        ///     3 = Enum
        /// </summary>
        /// <param name="valueType"> The type of the attribute. </param>
        /// <param name="attributeName"> The attribute name. </param>
        /// <param name="stringValue"> the default value as text. </param>
        /// <param name="intValue"> the default value as number. </param>
        /// <param name="doubleValue"> the default value as float. </param>
        /// <returns> Operation was performed correctly - else the parser will stop with error message. </returns>
        protected bool OnAttributeCallback_Ba_Def_Def(int /* dbc_attribute_valtype__enum aType */valueType,
            string attributeName, string stringValue, Int32 intValue, double doubleValue)
        {
            importPlugin.DoProgressImport();
            try
            {
                // As with BA_, only the integer default is used; valueType, stringValue and
                // doubleValue are ignored.
                return CreateAttributeBaDefDef(attributeName, intValue);
            }
            catch (Exception ex)
            {
                // import failed - return false to terminate parsing
                return SubmitErrorMessage(new ImportNotPossibleMessage(GetExceptionText(ex)));
            }
        }

        /// <summary>
        ///     This method is the eventhandler for the "CM_" callback from
        ///     the DBCParser to set a comment for an object.
        ///     Mentions a С comment for some Ecu, message or signal located between
        ///     these two characters.
        /// </summary>
        /// <param name="type"> The commented type. </param>
        /// <param name="nodeName"> The name of the ecu instance. </param>
        /// <param name="messageID"> The id of the message frame. </param>
        /// <param name="signalName"> The signal name. </param>
        /// <param name="envVarName"> The environment variable name. </param>
        /// <param name="text"> The comment. </param>
        /// <returns> Operation was performed correctly - else the parser will stop with error message. </returns>
        protected bool OnCommentCallback_CM(int type, string nodeName, uint messageID, string signalName,
            string envVarName, string text)
        {
            importPlugin.DoProgressImport();
            try
            {
                // Unlike the other callbacks, a failing comment is dropped without any message,
                // and parsing always continues.
                CreateComment(type, messageID, signalName, text);
            }
            catch (Exception)
            {
                // ignored
            }
            return true;
        }

        /// <summary>
        ///     This method is the eventhandler for the "VAL_TABLE_" callback from
        ///     the DBCParser to create a value table, that means create a new
        ///     algebraic table for a dynamic signal. In order to better identify some foreign character encoding signal
        ///     physical values can be CAN specification file representation to the internal letters. ie 01 F as a constant
        ///     0, 1, F to represent.
        /// </summary>
        /// <param name="name"> The value table name. </param>
        /// <returns> Operation was performed correctly - else the parser will stop with error message. </returns>
        protected bool OnCreateValueTableCallback_VAL_TABLE(string name)
        {
            importPlugin.DoProgressImport();
            try
            {
                return CreateValueTable(name);
            }
            catch (Exception ex)
            {
                // import failed - return false to terminate parsing
                return SubmitErrorMessage(new ImportNotPossibleMessage(GetExceptionText(ex)));
            }
        }

        /// <summary>
        ///     This method is the eventhandler for the "VAL_" callback from the
        ///     DBCParser to create a value table value, that means create a value table algebraic value for a dynamic signal. In
        ///     order to better identify some foreign character encoding signal physical values can be CAN specification file
        ///     representation to the internal letters. ie 01 F as a constant 0, 1, F to represent.
        /// </summary>
        /// <param name="type"> The commented type. </param>
        /// <param name="messageID"> The is of the message frame. </param>
        /// <param name="signalName"> The name of the signal. </param>
        /// <param name="envVarName"> The name of the environment variable. </param>
        /// <param name="values"> values. </param>
        /// <param name="names"> names. </param>
        /// <param name="numberOfValuesAndNames"> The number of values and names. </param>
        /// <returns> Operation was performed correctly - else the parser will stop with error message. </returns>
        protected bool OnValueTableValue_VAL(int type, uint messageID, string signalName, string envVarName,
            System.Collections.ArrayList values, System.Collections.ArrayList names, Int32 numberOfValuesAndNames)
        {
            importPlugin.DoProgressImport();
            try
            {
                return CreateValueTableValue(type, messageID, signalName, envVarName, values, names, numberOfValuesAndNames);
            }
            catch (Exception ex)
            {
                // import failed - return false to terminate parsing
                return SubmitErrorMessage(new ImportNotPossibleMessage(GetExceptionText(ex)));
            }
        }
        #endregion

        #region CreatorMethods
        /// <summary>
        ///     Create new value value.
        /// </summary>
        /// <param name="type"> The commented type. </param>
        /// <param name="messageID"> The is of the signal frame. </param>
        /// <param name="signalName"> The name of the signal. </param>
        /// <param name="envVarName"> The name of the environment variable. </param>
        /// <param name="values"> values.</param>
        /// <param name="names"> Integer list of all appendant names. </param>
        /// <param name="numberOfValuesAndNames"> The numner of values and names. </param>
        /// <returns> Operation was performed correctly - else the parser will stop with error message. </returns>
        private bool CreateValueTableValue(int type, uint messageID, string signalName, string envVarName, System.Collections.ArrayList values, System.Collections.ArrayList names,
            Int32 numberOfValuesAndNames)
        {
            // Only entries of type 3 are handled, the same type that CreateComment treats as a
            // signal. Entries of every other type are accepted and ignored.
            if (type == 3)
            {
                // The signal is matched by name only; messageID is not used. With several system
                // signals of the same name, only the first gets the value table.
                var systemSignal = systemSignalFolder.SystemSignals.
                    Where(systemSignalItem => systemSignalItem.Name == signalName).FirstOrDefault();

                if (null != systemSignal)
                {
                    var dataType = systemSignal.DataType;
                    // A signal without a data type gets an unsigned one here, because no sign
                    // information is available in VAL_.
                    if (null == dataType)
                    {
                        dataType = CreateDataType(systemSignal, false);
                    }
                    var scaling = dataType.Scaling;
                    if (null == scaling)
                    {
                        //create initial scaling
                        scaling = dataType.SetNewScaling();
                    }
                    // Create new default names for value table entries
                    for (int i = 0; i < names.Count; i++)
                    {
                        // The names are rewritten in place before use. For example "Not Available"
                        // becomes "Not_Available" and is then passed through the C-identifier step
                        // against the scaling.
                        string name = names[i].ToString();
                        name = name.Replace(" ", "_");
                        name = Namespace.CreateNewDefaultNameCIdentifier(scaling, string.Empty, name);
                        names[i] = name;
                    }
                    // initialize a new value table
                    if (null == scaling.InternalToPhysConversion)
                    {
                        // A scaling without a conversion gets a pure symbolic conversion. A
                        // scaling whose conversion is none of the three handled kinds keeps it
                        // unchanged, and then the value table is not applied.
                        var symbolicconversion = new SymbolicConversion(scaling);
                        AddSymbolicConversionValues(numberOfValuesAndNames, symbolicconversion, names, values);
                        //add the symbolic conversion
                        CheckResult(scaling, scaling.TrySetInternalToPhysConversion(symbolicconversion));
                    }
                    // Test for LinearConverion 
                    else if (scaling.InternalToPhysConversion is LinearConversion)
                    {
                        // The linear conversion is replaced by a combined one, so its Offset and
                        // Lsb are copied first; otherwise the physical scaling would be lost.
                        var linearConversion = scaling.InternalToPhysConversion as LinearConversion;
                        var linearAndSymbolicConversion = new LinearAndSymbolicConversion(scaling);
                        linearAndSymbolicConversion.LinearScale.Offset = linearConversion.Offset;
                        linearAndSymbolicConversion.LinearScale.Lsb = linearConversion.Lsb;
                        AddSymbolicConversionValues(numberOfValuesAndNames, linearAndSymbolicConversion.SymbolicScale, names, values);
                        CheckResult(scaling, scaling.TrySetInternalToPhysConversion(linearAndSymbolicConversion));
                    }
                    else if (scaling.InternalToPhysConversion is RationalConversion)
                    {
                        var rationalConversion = scaling.InternalToPhysConversion as RationalConversion;
                        var rationalAndSymbolicConversion = new RationalAndSymbolicConversion(scaling);
                        // The rational coefficients are copied only when numerator and denominator
                        // both have exactly three terms. Otherwise the combined conversion keeps
                        // the default rational scale.
                        if (rationalConversion.Numerator.Count() == 3 && rationalConversion.Denominator.Count() == 3)
                        {
                            rationalAndSymbolicConversion.RationalScale.SetRational(rationalConversion.Numerator[0],
                                                                                    rationalConversion.Denominator[0],
                                                                                    rationalConversion.Numerator[1],
                                                                                    rationalConversion.Denominator[1],
                                                                                    rationalConversion.Numerator[2],
                                                                                    rationalConversion.Denominator[2]);
                        }
                        AddSymbolicConversionValues(numberOfValuesAndNames, rationalAndSymbolicConversion.SymbolicScale, names, values);
                        CheckResult(scaling, scaling.TrySetInternalToPhysConversion(rationalAndSymbolicConversion));
                    }
                }
            }
            return true;
        }

        /// <summary>
        ///     Create symbol value pair in symbolic conversion.
        /// </summary>
        /// <param name="numberOfValuesAndNames"> The numner of values and names. </param>
        /// <param name="symbolicConversion"> The symbolic conversion. </param>
        /// <param name="names"> Integer list of all names. </param>
        /// <param name="values"> values. </param>
        private void AddSymbolicConversionValues(int numberOfValuesAndNames, SymbolicConversion symbolicConversion, ArrayList names, ArrayList values)
        {
            // The loop runs to numberOfValuesAndNames, not to the list counts. A count larger than
            // either list throws, and the callback turns that into an import error.
            for (int i = 0; i < numberOfValuesAndNames; i++)
            {
                var symbolValuePair = symbolicConversion.AddNewSymbolValuePair();
                symbolValuePair.Label = names[i].ToString();
                // double.Parse uses the current culture, so the value text must match its number
                // format.
                symbolValuePair.InternalPhysicalValue = double.Parse(values[i].ToString());
            }
        }

        /// <summary>
        ///     Create value table.
        /// </summary>
        /// <param name="name"> name of the value table. </param>
        /// <returns> Operation was performed correctly - else the parser will stop with error message. </returns>
        private bool CreateValueTable(string name)
        {
            return true;
        }

        /// <summary>
        /// Create DBC signal
        /// </summary>
        /// <param name="receiverNames">The receiver names</param>
        /// <param name="signalType">The DBC signal type</param>
        /// <param name="signalName">The signal name</param>
        /// <param name="bitStart">The bit start</param>
        /// <param name="bitCount">The bit count</param>
        /// <param name="type">The byte order</param>
        /// <param name="modeID">The mode ID</param>
        /// <param name="sign">The sign</param>
        /// <param name="factor">The factor</param>
        /// <param name="offset">The offset</param>
        /// <param name="min">The minimum value</param>
        /// <param name="max">The maximum value</param>
        /// <param name="unit">The unit</param>
        /// <returns></returns>
        private bool CreateSignal(List<string> receiverNames, int signalType, string signalName, uint bitStart, int bitCount, int type, int modeID, int sign,
            double factor, double offset, double min, double max, string unit)
        {
            // Set by the last BO_ when its sender was the reserved name. Returning true skips this
            // signal without stopping the parse.
            if (Context.VectorReservedBO)
            {
                return true;
            }
            // Type 0 is a plain signal, 1 the multiplexer selector and 2 a multiplexed signal
            // identified by modeID. Any other value is ignored.
            switch (signalType)
            {
                case 0:    // CREATE SIGNAL
                    // While the current message is not yet multiplexed, a plain signal goes into
                    // its signal IPdu; after conversion it goes into the static part. With neither
                    // set, the signal is dropped.
                    if (null != Context.OwningSignalIPdu) // if 0 owning signal IPdu else owning multiplexed IPdu
                    {
                        CreateSignalNormalSignal(signalName, bitStart, bitCount, type, receiverNames, sign, factor, offset, min, max,
                            unit);
                    }
                    else if (null != Context.OwningMultiplexedIPdu)
                    {
                        CreateSignalMultiplexedStaticPart(signalName, bitStart, bitCount, type, receiverNames, sign, factor, offset, min,
                            max, unit);
                    }
                    break;

                case 1:    // MULTIPLEXED SIGNAL
                    CreateSignalMultiplexedSelectorField(signalName, bitStart, bitCount, type);
                    break;

                case 2:    // MULTIPLEXED SIGNAL
                    CreateSignalMultiplexedDynamicPart(signalName, modeID, bitStart, bitCount, type, receiverNames, sign, factor, offset,
                        min, max, unit);
                    break;
            }
            return true;
        }

        /// <summary>
        /// Set the current version in DbcTempValues
        /// </summary>
        /// <param name="version">The version</param>
        /// <returns></returns>
        private bool SetDbcVersion(string version)
        {
            if (!string.IsNullOrEmpty(version))
            {
                if (version.Length >= 4)
                {
                    // The fourth character of the version string selects the bit order,
                    // case-insensitively. For example "abcB" sets BitOrderForward to false and
                    // "abcf" sets it to true; an empty version keeps the default of true.
                    string type = version[3].ToString().ToUpper();

                    switch (type)
                    {
                        case "F":
                            Context.BitOrderForward = true;
                            break;

                        case "B":
                            Context.BitOrderForward = false;
                            break;
                        default:
                            return
                                SubmitErrorMessage(new VersionKeyWordNotWellFormedErrorMessage());
                    }
                }
                else
                {
                    return
                        SubmitErrorMessage(new VersionKeyWordNotWellFormedErrorMessage());
                }
            }
            return true;
        }


        /// <summary>
        /// Create and add an ECU by name and the connection to the bust system
        /// </summary>
        /// <param name="nodes">A list of Ecu names from the dbc file</param>
        /// <returns></returns>
        private bool CreateEcu(List<string> nodes)
        {
            // A null list is an error. An empty list is accepted and creates no ECU.
            if (null == nodes)
            {
                return SubmitErrorMessage(new BUKeyWordInvalidParameterErrorMessage());
            }

            foreach (var name in nodes)
            {
                // Empty names are skipped. A duplicate name still creates a second ECU, but only
                // the first is registered under that name.
                if (string.IsNullOrEmpty(name)) continue;
                // Each ECU gets one controller and exactly one connector on the channel. Every
                // later lookup relies on this and uses Connectors[0].
                var ecu = Context.DbcResults.RootSystem.HardwareTopology.AddNewEcuForImport();
                CheckResult(ecu, ecu.TrySetName(name));
                var controller = ecu.AddNewCommunicationController<CanCommunicationControllerValue>();
                CheckResult(controller, controller.TrySetName(Resources.ControllerPrefix + name + "_" + cluster.Name));
                var connection = ecu.AddNewConnector<CanCommunicationConnectorValue>();
                CheckResult(connection, connection.TrySetName(Resources.ConnectorPrefix + name + "_" + cluster.Name));
                CheckResult(connection, connection.TrySetCommunicationController(controller));
                CheckResult(connection, connection.TrySetChannel(channel));
                // Because the first ECU keeps the name, BO_ senders and SG_ receivers always
                // resolve to it.
                if (false == Context.EcuInstanceList.ContainsKey(name))
                {
                    Context.EcuInstanceList.Add(name, ecu);
                }
            }

            return true;
        }

        /// <summary>
        ///     Create a new IPDu or Frame based on the callback of the DBC parser.
        /// </summary>
        /// <param name="messageName"> The message name. </param>
        /// <param name="senderNode"> The sender node. </param>
        /// <param name="byteCount"> The byte size of the message. </param>
        /// <param name="messageId"> The message id. </param>
        /// <returns> Operation was performed correctly - else the parser will stop with error message. </returns>
        private bool CreateIPDuFrame(string messageName, string senderNode, int byteCount, uint messageId)
        {
            // A missing name or sender is an error that stops the parse.
            if (string.IsNullOrEmpty(messageName) || string.IsNullOrEmpty(senderNode))
            {
                return SubmitErrorMessage(new BOKeyWordInvalidParameterErrorMessage(messageName));
            }
            // This flag marks the message as skipped and is reset by the next BO_, so the SG_
            // lines of only this message are dropped.
            if (senderNode == VectorReserved)
            {
                Context.VectorReservedBO = true;
                return true;
            }
            Context.VectorReservedBO = false;

            // A sender must already have been declared in BU_. An unknown sender stops the parse.
            if (Context.EcuInstanceList.ContainsKey(senderNode) == false)
            {
                return SubmitErrorMessage(new BOKeyWordSenderNodeUnknownErrorMessage(messageName));
            }

            //messages are always static => create new SignalIPdu
            var signalIPdu = signalIPduFolder.AddNewSignalIPdu();
            var result = signalIPdu.TrySetName(messageName);
            if (!result)
            {
                return SubmitErrorMessage(new BOKeyWordIPDuNameAlreadyExistsErrorMessage(messageName), result);
            }
            // The IPdu length is in bits and the frame length in bytes. For example a byteCount of
            // 8 gives an IPdu of 64 bits and a frame of 8.
            result = signalIPdu.TrySetLength(byteCount * 8);
            if (!result)
            {
                return SubmitErrorMessage(new BOKeyWordInvalidLengthErrorMessage(messageName), result);
            }

            //create IPdu triggering for each message
            var iPduTriggering = channel.AddNewIPduTriggering(signalIPdu);
            CheckResult(iPduTriggering, iPduTriggering.TrySetName(signalIPdu.Name));
            Context.IpduTriggeringSender = iPduTriggering;

            // create new frame
            var frame = frameFolder.AddNewFrame();
            var frameName = Resources.FramePrefix + signalIPdu.Name;
            result = frame.TrySetName(frameName);
            if (!result)
            {
                return SubmitErrorMessage(new BOKeyWordFrameNameAlreadyExistsErrorMessage(
                    messageName, frameName), result);
            }
            // The same byteCount is used, so frame and IPdu lengths start out consistent.
            result = frame.TrySetFrameLength(byteCount);
            if (!result)
            {
                return SubmitErrorMessage(new BOKeyWordInvalidLengthErrorMessage(messageName), result);
            }

            // create frame triggering with identifier
            var frameTriggering = (CanFrameTriggeringValue)channel.AddNewFrameTriggering(frame);
            CheckResult(frameTriggering, frameTriggering.TrySetName(frameName));
            // 0x7FF is the largest 11-bit identifier. For example 0x7FF stays Standard and 0x800
            // becomes Extended.
            if ((int)messageId > 0x7FF)
            {
                CheckResult(frameTriggering, frameTriggering.TrySetCanAddressingMode(CanAdressingModeType.Extended));
            }
            else
            {
                CheckResult(frameTriggering, frameTriggering.TrySetCanAddressingMode(CanAdressingModeType.Standard));
            }
            CheckResult(frameTriggering, frameTriggering.TrySetIdentifier((int)messageId));
            Context.FrameTriggeringSender = frameTriggering;

            // mapping information
            Context.CurrentMessageId = messageId;
            // Every BO_ creates a new IPdu, so this Add cannot hit an existing key.
            Context.IPduToIdMapping.Add(signalIPdu, messageId);
            // For a duplicate id, the first IPdu keeps the id-to-IPdu entry. Only a warning is
            // issued, and timing attributes for that id reach the first IPdu only.
            if (Context.IdToIPduFrameMapping.ContainsKey(messageId) == true)
            {
                SubmitWarningMessage(new MessageIdAlreadyExistsWarningMessage(messageId.ToString(), signalIPdu.Name,
                    Context.IdToIPduFrameMapping[messageId].Name));
            }
            else
            {
                Context.IdToIPduFrameMapping.Add(messageId, signalIPdu);
            }
            var pduToFrameMapping = frame.AddNewPduToFrameMapping(signalIPdu);
            CheckResult(pduToFrameMapping, pduToFrameMapping.TrySetName(signalIPdu.Name));

            // connect frame to ecu
            // OutgoingFramePort
            var ecu = Context.EcuInstanceList[senderNode];
            Context.PduFrameSenderEcu = ecu;
            // Connectors[0] is the single connector CreateEcu created.
            var ecuConnector = ecu.Connectors[0];
            FramePortValue outgoingFramePort;
            // Each connector gets at most one outgoing frame port and one outgoing IPdu port, and
            // every message the ECU sends shares them.
            if (ecuConnector.OutgoingFramePorts.Count == 0)
            {
                outgoingFramePort = ecuConnector.AddNewOutgoingFramePort();
                CheckResult(outgoingFramePort,
                            outgoingFramePort.TrySetName(ecu.Name + "_" + Resources.FrameOutportName));
            }
            else
            {
                outgoingFramePort = ecuConnector.OutgoingFramePorts[0];
            }
            // OutgoingIPduPort
            IPduPortValue outgoingIPduPort;
            if (ecuConnector.OutgoingIPduPorts.Count == 0)
            {
                outgoingIPduPort = ecuConnector.AddNewOutgoingIPduPort();
                CheckResult(outgoingIPduPort,
                            outgoingIPduPort.TrySetName(ecu.Name + "_" + Resources.IPduOutportName));
            }
            else
            {
                outgoingIPduPort = ecuConnector.OutgoingIPduPorts[0];
            }

            // triggerings
            CheckResult(frameTriggering, frameTriggering.TryAddFramePort(outgoingFramePort));
            CheckResult(iPduTriggering, iPduTriggering.TryAddIPduPort(outgoingIPduPort));

            // reset current owning multiplexed IPdu when new signal IPdu is there
            Context.OwningSignalIPdu = signalIPdu;
            // Later SG_ lines go into this new IPdu. Clearing the multiplexed owner stops them
            // from landing in the previous message's static part.
            Context.OwningMultiplexedIPdu = null;
            return true;
        }

        /// <summary>
        ///     Create IPDu port triggerings and mapping.
        /// </summary>
        /// <param name="multiplexedPart"> The multiplexed part. </param>
        /// <param name="receiverNames"> The ECU receiver names. </param>
        /// <returns> Operation was performed correctly - else the parser will stop with error message. </returns>
        private bool CreateIPDuPortTriggering(MultiplexedPartValue multiplexedPart, List<string> receiverNames)
        {
            // This serves both static and dynamic parts. Each part IPdu gets its own triggering on
            // the channel.
            var signalIPdu = multiplexedPart.IPdu;

            // create iPdu port triggering
            var iPduTriggering = channel.AddNewIPduTriggering(signalIPdu);
            CheckResult(iPduTriggering, iPduTriggering.TrySetName(multiplexedPart.Name));

            // create OutgoingIPduPort
            var ecu = Context.PduFrameSenderEcu;
            // The sender is the ECU of the last BO_, since parts are only created for the message
            // currently being parsed.
            var ecuConnector = ecu.Connectors[0];
            IPduPortValue outgoingIPduPort;
            if (ecuConnector.OutgoingIPduPorts.Count == 0)
            {
                outgoingIPduPort = ecuConnector.AddNewOutgoingIPduPort();
                CheckResult(outgoingIPduPort, outgoingIPduPort.TrySetName(ecu.Name + "_" + Resources.IPduOutportName));
            }
            else
            {
                outgoingIPduPort = ecuConnector.OutgoingIPduPorts[0];
            }
            CheckResult(iPduTriggering, iPduTriggering.TryAddIPduPort(outgoingIPduPort));

            // according EcuConnectors -> create IncomingIPduPorts
            IPduPortValue incomingIPduPort;
            foreach (var ecuName in receiverNames)
            {
                // Unknown receivers are skipped here without a message; CreateSignalPortTriggering
                // reports them for the same signal.
                if (Context.EcuInstanceList.TryGetValue(ecuName, out ecu))
                {
                    ecuConnector = ecu.Connectors[0];
                    if (ecuConnector.IncomingIPduPorts.Count == 0)
                    {
                        incomingIPduPort = ecuConnector.AddNewIncomingIPduPort();
                        CheckResult(incomingIPduPort,
                                    incomingIPduPort.TrySetName(ecu.Name + "_" + Resources.IPduInportName));
                    }
                    else
                    {
                        incomingIPduPort = ecuConnector.IncomingIPduPorts[0];
                    }
                    iPduTriggering.TryAddIPduPort(incomingIPduPort);
                }
            }
            return true;
        }

        /// <summary>
        /// Create normal dbc signal
        /// </summary>
        /// <param name="signalName">The signal name</param>
        /// <param name="bitStart">The bit start</param>
        /// <param name="bitCount">The bit count</param>
        /// <param name="type">The byte order</param>
        /// <param name="receiverNames">The receiver names</param>
        /// <param name="sign">The sign</param>
        /// <param name="factor">The factor</param>
        /// <param name="offset">The offset</param>
        /// <param name="min">The minimum value</param>
        /// <param name="max">The maximum value</param>
        /// <param name="unit">the unit</param>
        private void CreateSignalNormalSignal(string signalName, uint bitStart, int bitCount, int type, List<string> receiverNames, int sign,
            double factor, double offset, double min, double max, string unit)
        {
            var systemSignal = CreateSignal(signalName, bitStart, bitCount, type, Context.OwningSignalIPdu, sign, factor, offset, min, max, unit);

            if (null != systemSignal)
            {
                CreateSignalPortTriggering(systemSignal, receiverNames);
            }
        }

        /// <summary>
        /// Create a normal signa as content of a multiplexed part
        /// </summary>
        /// <param name="signalName">The signal name</param>
        /// <param name="bitStart">The bit start</param>
        /// <param name="bitCount">The bit count</param>
        /// <param name="type">The byte order</param>
        /// <param name="receiverNames">The receiver names</param>
        /// <param name="sign">The sign</param>
        /// <param name="factor">The factor</param>
        /// <param name="offset">The offset</param>
        /// <param name="min">The minimum value</param>
        /// <param name="max">The maximum value</param>
        /// <param name="unit">The unit</param>
        private void CreateSignalMultiplexedStaticPart(string signalName, uint bitStart, int bitCount, int type, List<string> receiverNames,
            int sign, double factor, double offset, double min, double max, string unit)
        {
            // first determine the maximum length of the sub message
            var multiplexedIPdu = Context.OwningMultiplexedIPdu;
            // The static part is created on the first plain signal of a multiplexed message. Later
            // plain signals reuse it.
            if (multiplexedIPdu.StaticPart == null || multiplexedIPdu.StaticPart.IPdu == null)
            {
                var staticPart = CreateNewStaticPart(bitStart, bitCount, type, multiplexedIPdu);
                CheckResult(multiplexedIPdu, multiplexedIPdu.TrySetStaticPart(staticPart));
                CreateIPDuPortTriggering(staticPart, receiverNames);
            }

            // The signal goes into the static part's IPdu, while its allocation is still checked
            // against the whole multiplexed message length.
            var systemSignal = CreateSignal(signalName, bitStart, bitCount, type, multiplexedIPdu.StaticPart.IPdu, sign, factor, offset, min,
                max, unit);
            if (null != systemSignal)
            {
                CreateSignalPortTriggering(systemSignal, receiverNames);
            }
        }

        /// <summary>
        ///     Create multiplexed selector field.
        /// </summary>
        /// <param name="signalName"> The signal name. </param>
        /// <param name="bitStart"> The bit start. </param>
        /// <param name="bitCount"> The bit count. </param>
        /// <param name="type"> The byte order. </param>
        private void CreateSignalMultiplexedSelectorField(string signalName, uint bitStart, int bitCount, int type)
        {
            // The current signal IPdu is converted first, so OwningMultiplexedIPdu is set for the
            // lines below.
            CreateSignalMultiplexedIPdu();

            var signalFormat = BusImportSignalHelper.GetSignalFormat(type, Context.BitOrderForward);
            var byteOrder = BusImportSignalHelper.GetByteOrder(signalFormat);
            int messageLength = GetMessageLengthOwningIPDu();
            // The owning length is the multiplexed IPdu's, which the conversion copied from the
            // signal IPdu.
            var signalAllocation = BusImportSignalHelper.GetSignalAllocation((int)bitStart, bitCount, signalFormat, messageLength);

            if (signalAllocation.IsValid)
            {
                // The selector length is the span of used bits: a last used bit of 7 with 0 free
                // leading bits gives 8. These are plain property writes, so no check result is
                // produced.
                Context.OwningMultiplexedIPdu.SelectorFieldStartPosition = signalAllocation.SignalLSBit;
                Context.OwningMultiplexedIPdu.SelectorFieldLength = signalAllocation.MessageArrayLastBitUsed -
                                                               signalAllocation.FreeLeadingMessageBits + 1;
                Context.OwningMultiplexedIPdu.SelectorFieldByteOrder = byteOrder;
            }
            else
            {
                SubmitWarningMessage(new AddSignalToIPDuErrorMessage(signalName, Context.OwningMultiplexedIPdu));
            }

        }

        /// <summary>
        ///     Create multiplexed signal and the Iphu port(sender and receivers).
        /// </summary>
        /// <param name="signalName"> The signal name. </param>
        /// <param name="modeID"> The mode id. </param>
        /// <param name="bitStart"> The bit start. </param>
        /// <param name="bitCount"> The bit count. </param>
        /// <param name="type"> The byte order. </param>
        /// <param name="receiverNames"> The receiver names. </param>
        /// <param name="sign"> The sign. </param>
        /// <param name="factor"> The factor. </param>
        /// <param name="offset"> The offset. </param>
        /// <param name="min"> The minimum value. </param>
        /// <param name="max"> The maximum value. </param>
        /// <param name="unit"> The physical unit. </param>
        private void CreateSignalMultiplexedDynamicPart(string signalName, int modeID, uint bitStart, int bitCount, int type,
            List<string> receiverNames, int sign,
            double factor, double offset, double min, double max, string unit)
        {
            CreateSignalMultiplexedIPdu(); // make sure multiplexed IPdu exists

            // dynamic part is the part which has the correct (selector field) mode ID
            DynamicPartValue dynamicPart = null;
            // There is no break here, so if several parts share a code, the last one wins. Each
            // distinct modeID gets its own part.
            foreach (var part in Context.OwningMultiplexedIPdu.DynamicParts)
            {
                if (part.SelectorFieldCode == modeID)
                {
                    dynamicPart = part;
                }
            }

            // A part is created on the first signal with a new modeID. Its length and start
            // position are provisional until CorrectAllMultiplexedPartInformation recomputes them
            // after the parse.
            if (dynamicPart == null) // not found => create new
            {
                var multiplexedIPdu = Context.OwningMultiplexedIPdu;
                // For example, a multiplexed IPdu "Diag" with modeID 3 gives "Diag" +
                // DynamicPartPostFix + "_m3".
                var dynamicPartName = multiplexedIPdu.Name + Resources.DynamicPartPostFix + "_m" + modeID;

                // create the signal IPdu of the dynamic part
                var signalIPdu = signalIPduFolder.AddNewSignalIPdu();
                CheckResult(signalIPdu, signalIPdu.TrySetName(dynamicPartName));
                // This holds only the first signal's bit count for now. CreateSignal grows it and
                // the correction pass sets the final size.
                CheckResult(signalIPdu, signalIPdu.TrySetLength(bitCount));

                dynamicPart = multiplexedIPdu.AddNewDynamicPart(signalIPdu);
                CheckResult(dynamicPart, dynamicPart.TrySetName(dynamicPartName));
                CheckResult(dynamicPart, dynamicPart.TrySetSelectorFieldCode(modeID));
                CheckResult(dynamicPart, dynamicPart.TrySetStartPosition((int)bitStart));
                CheckResult(dynamicPart, dynamicPart.TrySetBitLength(bitCount));
                var signalFormat = BusImportSignalHelper.GetSignalFormat(type, Context.BitOrderForward);
                var byteOrder = BusImportSignalHelper.GetByteOrder(signalFormat);
                CheckResult(dynamicPart, dynamicPart.TrySetPduMultiplexerDataPartByteOrder(byteOrder));

                CreateIPDuPortTriggering(dynamicPart, receiverNames);
            }

            var systemSignal = CreateSignal(signalName, bitStart, bitCount, type, dynamicPart.IPdu, sign, factor, offset, min, max, unit);
            if (null != systemSignal)
            {
                CreateSignalPortTriggering(systemSignal, receiverNames);
            }
        }

        /// <summary>
        /// Create a new multiplexed container PDU by converting signal IPdu
        /// to a multiplexed IPdu
        /// </summary>
        private void CreateSignalMultiplexedIPdu()
        {
            // Once a message is multiplexed, or when no signal IPdu is current, there is nothing
            // to convert. Repeated selector or multiplexed signals therefore convert a message
            // only once.
            if ((null != Context.OwningMultiplexedIPdu) || (null == Context.OwningSignalIPdu))
            {
                return; // already correctly set
            }

            // convert the singal IPdu to a multiplexed IPdu
            var multiplexedIPdu = ConvertSignalIPduToMultiplexedIPdu(Context.OwningSignalIPdu);
            //Remove current singal IPdu mapping - keys collection needs special handling
            foreach (var key in Context.IdToIPduFrameMapping.Keys)
            {
                // The loop breaks right after Remove: continuing to enumerate the Keys collection
                // after a change would throw InvalidOperationException.
                if (Context.IdToIPduFrameMapping[key] == Context.OwningSignalIPdu)
                {
                    // Removing the id means BA_ and BA_DEF_DEF_ timing attributes no longer reach
                    // this message, because they only look up ids in this map.
                    Context.IdToIPduFrameMapping.Remove(key);
                    break;
                }
            }
            // The signal IPdu has been replaced, so later plain signals go to the static part.
            Context.OwningSignalIPdu = null;
            Context.OwningMultiplexedIPdu = multiplexedIPdu;
        }


        /// <summary>
        /// Create and add a new signal port trriger to the temporary signals
        /// </summary>
        /// <param name="systemSignal">The signal to be triggered.</param>
        /// <param name="receiverNames">The names of the ecu receivers</param>
        /// <returns></returns>
        private bool CreateSignalPortTriggering(SystemSignalValue systemSignal, List<string> receiverNames)
        {
            // CreateSignal always creates an ISignal for the system signal before this runs, so
            // one is found. For a reused system signal it is the ISignal of the first mapping.
            ISignalValue iSignal = null;
            foreach (
                var signalItem in
                    iSignalFolder.ISignals.Where(signalItem => signalItem.SystemSignal == systemSignal))
            {
                iSignal = signalItem;
                break;
            }
            var sender = Context.PduFrameSenderEcu;
            var senderConnector = sender.Connectors[0];
            SignalPortValue outgoingSignalPort;
            if (senderConnector.OutgoingSignalPorts.Count == 0)
            {
                outgoingSignalPort = senderConnector.AddNewOutgoingSignalPort();
                CheckResult(outgoingSignalPort, outgoingSignalPort.TrySetName(Context.PduFrameSenderEcu.Name + "_" + Resources.SignalOutportName));

            }
            else
            {
                outgoingSignalPort = senderConnector.OutgoingSignalPorts[0];
            }

            ISignalTriggeringValue iSignalTriggering;
            // Each ISignal has one triggering on the channel, created on first use and reused for
            // every sender and receiver port.
            if (iSignal.ISignalTriggerings.AliveTargets.Count == 0)
            {
                iSignalTriggering = channel.AddNewISignalTriggering(iSignal);
                // set names
                CheckResult(iSignalTriggering, iSignalTriggering.TrySetName(iSignal.SystemSignal.Name));
            }
            else
            {
                iSignalTriggering = iSignal.ISignalTriggerings.AliveTargets[0] as ISignalTriggeringValue;
            }
            // Build TriggeringSignalPortSet
            if (false == iSignalTriggering.SignalPorts.AliveTargets.Contains(outgoingSignalPort))
            {
                // The Contains checks keep a port from being added twice when the same signal or
                // ECU appears again.
                CheckResult(iSignalTriggering, iSignalTriggering.TryAddSignalPort(outgoingSignalPort));
            }
            // Create for each Ecu a separated signal port
            foreach (var ecuName in receiverNames)
            {
                //if ecu is not contained in list but is marked as receiver
                if (false == Context.EcuInstanceList.ContainsKey(ecuName))
                {
                    // An unknown receiver is an error: the import result is discarded and the
                    // context is cleared. Because of that, the remaining receivers in this loop
                    // also fail the lookup and are reported too.
                    SubmitErrorMessage(new BOKeyWordNodeUnknownErrorMessage(ecuName));
                    continue; //if Ecu is unknown continue with the next one
                }

                // From here on, sender and senderConnector refer to the receiving ECU.
                sender = Context.EcuInstanceList[ecuName];
                senderConnector = sender.Connectors[0];
                //frame port
                FramePortValue incomingFramePortReceiver;
                if (senderConnector.IncomingFramePorts.Count == 0)
                {
                    incomingFramePortReceiver = senderConnector.AddNewIncomingFramePort();
                    CheckResult(incomingFramePortReceiver, incomingFramePortReceiver.TrySetName(sender.Name + "_" + Resources.FrameInportName));
                }
                else
                {
                    incomingFramePortReceiver = senderConnector.IncomingFramePorts[0];
                }
                // iPdu port
                IPduPortValue incomingIPduPortReceiver;
                if (senderConnector.IncomingIPduPorts.Count == 0)
                {
                    incomingIPduPortReceiver = senderConnector.AddNewIncomingIPduPort();
                    CheckResult(incomingIPduPortReceiver, incomingIPduPortReceiver.TrySetName(sender.Name + "_" + Resources.IPduInportName));
                }
                else
                {
                    incomingIPduPortReceiver = senderConnector.IncomingIPduPorts[0];
                }
                // incoming signal port
                SignalPortValue incomingSignalPort;
                if (senderConnector.IncomingSignalPorts.Count == 0)
                {
                    incomingSignalPort = senderConnector.AddNewIncomingSignalPort();
                    CheckResult(incomingSignalPort, incomingSignalPort.TrySetName(sender.Name + "_" + Resources.SignalInportName));
                }
                else
                {
                    incomingSignalPort = senderConnector.IncomingSignalPorts[0];
                }
                if (false == iSignalTriggering.SignalPorts.AliveTargets.Contains(incomingSignalPort))
                {
                    CheckResult(iSignalTriggering, iSignalTriggering.TryAddSignalPort(incomingSignalPort));
                }

                // The receiver is also connected to the IPdu and frame triggerings of the last
                // BO_, so the frame and IPdu that carry the signal reach it.
                if (null != Context.IpduTriggeringSender && false == Context.IpduTriggeringSender.IPduPorts.AliveTargets.Contains(incomingIPduPortReceiver))
                {
                    Context.IpduTriggeringSender.AddIPduPort(incomingIPduPortReceiver);
                }

                if (null != Context.FrameTriggeringSender && false == Context.FrameTriggeringSender.FramePorts.AliveTargets.Contains(incomingFramePortReceiver))
                {
                    Context.FrameTriggeringSender.AddFramePort(incomingFramePortReceiver);
                }
            }

            return true;
        }

        /// <summary>
        ///     Create new static part.
        /// </summary>
        /// <param name="bitStart"> The bit start. </param>
        /// <param name="bitCount"> The bit count. </param>
        /// <param name="type"> The byte order. </param>
        /// <param name="multiplexedIPdu"> The current multiplexed multiplexedIPdu. </param>
        /// <returns> The new static part. </returns>
        private StaticPartValue CreateNewStaticPart(uint bitStart, Int32 bitCount, Int32 type,
            MultiplexedIPduValue multiplexedIPdu)
        {
            // The part is named from the multiplexed IPdu's current name.
            // ConvertSignalIPduToMultiplexedIPdu renames it again after the multiplexed IPdu
            // receives its final name.
            var iPduName = multiplexedIPdu.Name + Resources.StaticPartPostFix;
            var signalIPdu = signalIPduFolder.AddNewSignalIPdu();
            CheckResult(signalIPdu, signalIPdu.TrySetName(iPduName));
            CheckResult(signalIPdu, signalIPdu.TrySetLength(bitCount));

            var staticPart = new StaticPartValue(multiplexedIPdu, signalIPdu);
            CheckResult(staticPart, staticPart.TrySetName(iPduName));
            CheckResult(staticPart, staticPart.TrySetIPdu(signalIPdu));
            CheckResult(multiplexedIPdu, multiplexedIPdu.TrySetStaticPart(staticPart));

            // A bitCount of 0, as passed during conversion, leaves an empty part without start
            // position, length or byte order.
            if (bitCount > 0)
            {
                var signalFormat = BusImportSignalHelper.GetSignalFormat(type, Context.BitOrderForward);
                var byteOrder = BusImportSignalHelper.GetByteOrder(signalFormat);
                int messageLength = GetMessageLengthOwningIPDu();
                var signalAllocation = BusImportSignalHelper.GetSignalAllocation((int)bitStart, bitCount, signalFormat, messageLength);

                if (signalAllocation.IsValid)
                {
                    CheckResult(staticPart, staticPart.TrySetStartPosition(signalAllocation.SignalLSBit));
                    CheckResult(staticPart, staticPart.TrySetBitLength(signalAllocation.MessageArrayLastBitUsed - signalAllocation.FreeLeadingMessageBits + 1));
                    CheckResult(staticPart, staticPart.TrySetPduMultiplexerDataPartByteOrder(byteOrder));
                }
            }

            return staticPart;
        }

        /// <summary>
        ///     Returns the specific base type based on the signal length and sign.
        /// </summary>
        /// <param name="signalLength"> The signal size. </param>
        /// <param name="signed"> The signed flag. </param>
        /// <returns> BaseType found - Uint8 for lengths above 64 bit </returns>
        private static BaseTypeEnum GetBaseType(int signalLength, bool signed)
        {
            // Lengths of 1 or less, including 0 and negative values, give Boolean. For example 12
            // signed bits give Int16 and 12 unsigned bits give Uint16.
            if (signalLength <= TYPE_BOOLEAN_LENGHT)
            {
                return BaseTypeEnum.Boolean;
            }
            if (signalLength <= TYPE_INT_8_LENGTH)
            {
                return signed ? BaseTypeEnum.Int8 : BaseTypeEnum.Uint8;
            }
            if (signalLength <= TYPE_INT_16_LENGTH)
            {
                return signed ? BaseTypeEnum.Int16 : BaseTypeEnum.Uint16;
            }
            if (signalLength <= TYPE_INT_32_LENGTH)
            {
                return signed ? BaseTypeEnum.Int32 : BaseTypeEnum.Uint32;
            }
            if (signalLength <= TYPE_INT_64_LENGTH)
            {
                // Every length from 33 to 64 bits gives Uint64 whatever the sign, so for example a
                // 40-bit signed signal is stored as Uint64.
                return BaseTypeEnum.Uint64; // we do not need to distinguish signed or not for 64 bit data types, constants are Uint64
            }
            // Lengths above 64 bits fall back to Uint8.
            return BaseTypeEnum.Uint8;
        }

        /// <summary>
        ///     Create new signal datatype and scaling.
        /// </summary>
        /// <param name="systemSignal"> The parent system signal. </param>
        /// <param name="sign"> The sign. </param>
        /// <param name="factor"> The factor. </param>
        /// <param name="offset"> The offset. </param>
        /// <param name="min"> The minimum value. </param>
        /// <param name="max"> The maximum value. </param>
        /// <param name="unitName"> The physical unit name. </param>
        private void CreateSignalDataTypeAndScaling(SystemSignalValue systemSignal, Int32 sign, double factor, double offset,
            double min,
            double max, string unitName)
        {
            // A null signal returns quietly, so callers need not check first.
            if (null == systemSignal) return;
            var bUnit = !string.IsNullOrEmpty(unitName);
            // A scaling is created when a unit is given or the signal is anything other than
            // unsigned with factor 1 and offset 0. For example, unsigned, factor 0.5, offset 0
            // needs one.
            var bUseScalingUnit = bUnit || !(sign == SIGNAL_UNSIGNED_INTEGER && factor == 1.0 && offset == 0.0);
            var signed = sign != SIGNAL_UNSIGNED_INTEGER;
            var dataType = CreateDataType(systemSignal, signed);
            if (dataType.BaseType != BaseTypeEnum.Boolean) // Booleans need no min / max specification
            {
                // A range of 0 to 0 means unspecified and is replaced by the raw range of the bit
                // length. For example 8 signed bits give -128 to 127 and 12 unsigned bits give 0
                // to 4095.
                if (min == 0.0 && max == 0.0) // set minimal possible range for the bit count
                {
                    if (systemSignal.Length == 0)
                    {
                        min = max = 0.0;
                    }
                    else if (signed)
                    {
                        if (systemSignal.Length == 1)
                        {
                            min = -1.0;
                            max = 1.0;
                        }
                        else
                        {
                            // These limits are raw values; factor and offset are not applied to
                            // them.
                            min = -System.Math.Pow(2.0, (systemSignal.Length - 1));
                            max = System.Math.Pow(2.0, (systemSignal.Length - 1)) - 1.0;
                        }
                    }
                    else
                    {
                        if (systemSignal.Length == 1)
                        {
                            min = 0.0;
                            max = 1.0;
                        }
                        else
                        {
                            min = 0.0;
                            // For example a 16-bit unsigned signal gives max 2^16 - 1 = 65535.
                            max = System.Math.Pow(2.0, (systemSignal.Length)) - 1.0;
                        }
                    }
                }
                CheckResult(dataType, dataType.TrySetMinValue(new Limit(min, true)));
                CheckResult(dataType, dataType.TrySetMaxValue(new Limit(max, true)));
            }
            if (bUseScalingUnit)
            {
                var newScaling = dataType.SetNewScaling();
                // is there a need for an internal to physic scaling
                if (factor > 0.0)
                {
                    // LSB != 0
                    var linearConversion = new LinearConversion(newScaling) { Lsb = factor, Offset = offset };
                    // A positive factor gives a linear conversion with Lsb = factor and Offset =
                    // offset. For example factor 0.1, offset -40 maps a raw value of 500 to 10.
                    CheckResult(newScaling, newScaling.TrySetInternalToPhysConversion(linearConversion));
                }
                else
                {
                    // LSB == 0
                    var rationalConversion = new RationalConversion(newScaling);
                    // A factor of zero or below cannot be a linear Lsb, so the values go into a
                    // rational conversion instead.
                    rationalConversion.SetRational(offset, 1.0, factor, 0.0, 0, 0);
                    CheckResult(newScaling, newScaling.TrySetInternalToPhysConversion(rationalConversion));
                }
                if (bUnit)
                {
                    // The unit name goes through the C-identifier step against the new scaling
                    // before it is stored.
                    newScaling.SetNewUnit(Namespace.CreateNewDefaultNameCIdentifier(newScaling, string.Empty, unitName));
                }
            }
        }

        /// <summary>
        /// Create DBC data type
        /// </summary>
        /// <param name="systemSignal">The signal</param>
        /// <param name="signed">Is signed</param>
        /// <returns> The new data type </returns>
        private DataTypeValue CreateDataType(SystemSignalValue systemSignal, bool signed)
        {
            // The base type is taken from systemSignal.Length, so the length must be set before
            // this call; CreateSignal sets it first.
            var dataType = systemSignal.SetNewDataType();
            var dataTypeName = Namespace.CreateNewDefaultNameCIdentifier(systemSignal, string.Empty, Resources.DataTypePrefix + systemSignal.Name);
            CheckResult(dataType, dataType.TrySetName(dataTypeName));
            // For example a system signal of length 16 that is not signed gets Uint16.
            dataType.BaseType = GetBaseType(systemSignal.Length, signed);
            return dataType;
        }

        /// <summary>
        /// Creates a new "normal" signal element inside an existing IPdu.
        /// </summary>
        /// <param name="signalName">The DBC signal name</param>
        /// <param name="bitStart">The bit start</param>
        /// <param name="bitCount">The DBC signal bit count</param>
        /// <param name="type">The byte order</param>
        /// <param name="signalIPdu">The parent signal IPdu</param>
        /// <param name="sign">The signal sign</param>
        /// <param name="factor">The physical factor</param>
        /// <param name="offset">The physical offset</param>
        /// <param name="min">The physical minimum value</param>
        /// <param name="max">The physical maximum value</param>
        /// <param name="unit">The physical unit of the signal</param>
        /// <returns></returns>
        private SystemSignalValue CreateSignal(string signalName, uint bitStart, Int32 bitCount, Int32 type,
            SignalIPduValue signalIPdu, Int32 sign, double factor, double offset,
            double min, double max, string unit)
        {
            if (bitStart < 0 || bitCount < 0)
            {
                SubmitWarningMessage(new AddSignalToIPDuErrorMessage(signalName, signalIPdu));
                return null;
            }

            // Only byte order values 0 and 1 are accepted. Any other value drops the signal with a
            // warning and parsing continues.
            if (type != 0 && type != 1)
            {
                SubmitWarningMessage(new AddSignalToIPDuErrorMessage(signalName, signalIPdu));
                return null;
            }
            var signalFormat = BusImportSignalHelper.GetSignalFormat(type, Context.BitOrderForward);
            var byteOrder = BusImportSignalHelper.GetByteOrder(signalFormat);
            // The owning message length is used even for static and dynamic parts, so the position
            // is checked against the whole message.
            int messageLength = GetMessageLengthOwningIPDu();
            var signalAllocation = BusImportSignalHelper.GetSignalAllocation((int)bitStart, bitCount, signalFormat, messageLength);

            if (!signalAllocation.IsValid)
            {
                SubmitWarningMessage(new AddSignalToIPDuErrorMessage(signalName, signalIPdu));
                return null;
            }

            var signalNeedsMapping = false;

            // A system signal with the same name and bit count is reused, and only a new ISignal
            // and mapping are added. The same name with a different bit count creates a second
            // system signal, which is recorded for renaming.
            var systemSignal = systemSignalFolder.SystemSignals.
                Where(systemSignalItem => systemSignalItem.Name == signalName).FirstOrDefault();

            //Two signals with the same name are existing => different mapping to the same signal
            if (systemSignal != null)
            {
                // Only the first system signal with this name is compared, so a match with a later
                // one of the same name is not found.
                if (systemSignal.Length != bitCount) //Signals with the same name doesnt have the same bit count
                {
                    //Create new signals
                    signalNeedsMapping = true;
                    systemSignal = null;
                }
            }

            if (null == systemSignal)
            {
                systemSignal = systemSignalFolder.AddNewSystemSignal();
                CheckResult(systemSignal, systemSignal.TrySetName(signalName));
                CheckResult(systemSignal, systemSignal.TrySetLength(bitCount));
            }
            // create new data type and scaling
            CreateSignalDataTypeAndScaling(systemSignal, sign, factor, offset, min, max, unit);

            // The check runs before the mapping is created, so a rejected signal leaves no
            // mapping. Its system signal and data type do stay.
            var result = signalIPdu.CheckAddNewSignalToPduMapping(systemSignal);
            if (!result)
            {
                SubmitWarningMessage(new AddSignalToIPDuErrorMessage(signalName, signalIPdu), result);
                return null;
            }
            var signalToIPduMapping = CreateSignalToIPDuMapping(signalIPdu, systemSignal);
            CheckResult(signalToIPduMapping, signalToIPduMapping.TrySetPackingByteOrder(byteOrder));
            CheckResult(signalToIPduMapping, signalToIPduMapping.TrySetStartPosition(signalAllocation.SignalLSBit));

            // set new length of signal IPdu based on the start position of the signal in the IPdu
            int iPduLength = signalAllocation.MessageArrayLastBitUsed - signalAllocation.FreeLeadingMessageBits +  1;
            // The IPdu length only grows: to the bits the signal spans, then to the owning message
            // length. For example a span of 40 in a 32-bit IPdu of a 64-bit message gives 64.
            CheckResult(signalIPdu, signalIPdu.TrySetLength(System.Math.Max(signalIPdu.Length, iPduLength)));
            CheckResult(signalIPdu, signalIPdu.TrySetLength(System.Math.Max(signalIPdu.Length, messageLength)));
            // Only signals that needed a new system signal are recorded, keyed by signal name and
            // tagged with the current message id for later sorting.
            if (true == signalNeedsMapping)
            {
                Context.AddSignalToIpduMapping(signalName, signalToIPduMapping);

                if (!Context.SignalInstanceToMessageIdMapping.ContainsKey(signalToIPduMapping))
                {
                    Context.SignalInstanceToMessageIdMapping.Add(signalToIPduMapping, Context.CurrentMessageId);
                }
            }
            return systemSignal;
        }

        /// <summary>
        /// Gets the length of the owning PDU, which might be a signal IPDU or 
        /// a multiplexed container IPDU
        /// </summary>
        /// <returns>The message length in bit</returns>
        private int GetMessageLengthOwningIPDu()
        {
            int messageLength = 0;
            // The multiplexed IPdu takes precedence because, once set, the signal IPdu has been
            // removed. Without any owner the length is 0.
            if (null != Context.OwningMultiplexedIPdu)
            {
                messageLength = Context.OwningMultiplexedIPdu.Length;
            }
            else if (null != Context.OwningSignalIPdu)
            {
                messageLength = Context.OwningSignalIPdu.Length;
            }
            return messageLength;
        }

        /// <summary>
        /// Create a new signal IPdu to signal mapping in the context of a signal IPDu
        /// </summary>
        /// <param name="signalIPdu">The signal IPdu</param>
        /// <param name="systemSignal">The system signal</param>
        /// <returns>A new Isignal to IPdu mapping</returns>
        private ISignalToIPduMappingValue CreateSignalToIPDuMapping(SignalIPduValue signalIPdu, SystemSignalValue systemSignal)
        {
            // A new ISignal is created for every mapping. Its name passes the C-identifier step
            // within the ISignal folder, and the mapping takes the resulting name.
            var iSignal = iSignalFolder.AddNewISignal(systemSignal);
            // Set name of created signal
            var name = Namespace.CreateNewDefaultNameCIdentifier(iSignalFolder, string.Empty, systemSignal.Name);
            CheckResult(iSignal, iSignal.TrySetName(name));

            // Create SignalToPackedMapping for Signal 
            var signalToIPduMapping = signalIPdu.AddNewSignalToPduMapping(iSignal);
            CheckResult(signalToIPduMapping, signalToIPduMapping.TrySetName(iSignal.Name));
            return signalToIPduMapping;
        }

        /// <summary>
        /// Create attributs belonging to ECU Instance, Inpart And Outpart. BA_
        /// </summary>
        /// <param name="attributeName">The attribute name.</param>
        /// <param name="messageId">The is of the signal frame.</param>
        /// <param name="intValue">The attribute value</param>
        /// <returns></returns>
        private bool CreateAttributeBa(string attributeName, uint messageId, Int32 intValue)
        {
            // The attribute name match is exact and case-sensitive.
            switch (attributeName)
            {
                case "GenMsgCycleTime":
                // GenMsgCycleTimeus carries microseconds and GenMsgCycleTime milliseconds;
                // AttributeGenMsgCycleTime picks the divisor from the name.
                case "GenMsgCycleTimeus":
                    return AttributeGenMsgCycleTime(attributeName, messageId, intValue);

                case "GenMsgDelayTime":
                    return AttributeGenMsgDelayTime(attributeName, messageId, intValue);

                case "GenMsgNrOfRepetition":
                    return AttributeGenMsgNrOfRepetition(attributeName, messageId, intValue);

                case "Baudrate":
                    return AttributeBaudrate(intValue);

                // This attribute is accepted without a warning but has no effect.
                case "GenSigSendType":
                    // attribute is not supported
                    return true;

                // Unsupported attributes only warn, so parsing continues.
                default:
                    return SubmitWarningMessage(new BAKeyWordAttributeUnsupportedWarningMessage(attributeName));
            }
        }

        /// <summary>
        /// Create attribute based on the BA_DEF_DEF_ callback
        /// </summary>
        /// <param name="attributeName">The attribute name.</param>
        /// <param name="intValue">The attribute value</param>
        /// <returns></returns>
        private bool CreateAttributeBaDefDef(string attributeName, Int32 intValue)
        {
            // A default applies only to messages that are already in the id map when this callback
            // runs. Messages defined later, and multiplexed messages, do not receive it.
            switch (attributeName)
            {
                case "GenMsgCycleTime":
                case "GenMsgCycleTimeus":
                    // The per-message results are ignored here, so an invalid default only
                    // produces warnings. A later BA_ for the same message overwrites the same
                    // field.
                    foreach (var messageId in Context.IdToIPduFrameMapping.Keys)
                    {
                        AttributeGenMsgCycleTime(attributeName, messageId, intValue);
                    }
                    break;

                case "GenMsgDelayTime":
                    foreach (var messageId in Context.IdToIPduFrameMapping.Keys)
                    {
                        AttributeGenMsgDelayTime(attributeName, messageId, intValue);
                    }
                    break;

                case "GenMsgNrOfRepetition":
                    foreach (var messageId in Context.IdToIPduFrameMapping.Keys)
                    {
                        AttributeGenMsgNrOfRepetition(attributeName, messageId, intValue);
                    }
                    break;

                // A default baud rate also sets the cluster speed, just like a BA_ value.
                case "Baudrate":
                    return AttributeBaudrate(intValue);

                case "GenSigSendType":
                    // attribute is not supported
                    break;

                default:
                    SubmitWarningMessage(new BAKeyWordAttributeUnsupportedWarningMessage(attributeName));
                    break;
            }
            return true;
        }

        /// <summary>
        /// Attribute (Ba_Def_DEf, BA_) new specify the value as the physical name, value, unit, speed
        /// </summary>
        /// <param name="speed">The speed to be set.</param>
        /// <returns></returns>
        private bool AttributeBaudrate(int speed)
        {
            // The speed is passed through unchanged; no unit conversion is applied.
            if (null != cluster)
            {
                CheckResult(cluster, cluster.TrySetSpeed(speed));
            }
            return true;
        }

        /// <summary>
        /// Attribute (Ba_Def_DEf, BA_) and new specify the maximum number of sendings of the Frame.
        /// </summary>
        /// <param name="attributeName">The attribute name</param>
        /// <param name="messageId">The message id</param>
        /// <param name="value">The number of repetition</param>
        /// <returns></returns>
        private bool AttributeGenMsgNrOfRepetition(string attributeName, uint messageId, Int32 value)
        {
            // Ids that are not in the map are skipped. These are messages that were never added,
            // later duplicates, and messages converted to multiplexed.
            if (Context.IdToIPduFrameMapping.ContainsKey(messageId) == false)
            {
                return true; // in case a global attribute value is set for all messages and the current message id is not contained in the context, just ignore the value here.
            }

            // The map only receives signal IPdus from CreateIPDuFrame, so this cast does not yield
            // null for entries that are present.
            var frame = Context.IdToIPduFrameMapping[messageId] as SignalIPduValue;
            if (null != frame)
            {
                if (true == CreateTransmisssionModeConditionEvent(frame))
                {
                    // The event-controlled timing must exist, which the call above ensures, or
                    // this chain would dereference null.
                    var result = frame.IPduTimingSpecification.TransmissionModeDeclaration.TransmissionModeTrueTiming.EventControlledTiming.TrySetNumberOfRepetitions(value);
                    if (!result)
                    {
                        return SubmitWarningMessage(new InvalidValueWarningMsg(value, attributeName),
                                                    result);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Attribute (Ba_Def_DEf, BA_) and is the time in milliseconds that MaiL repeatedly sent the transmitter.
        /// In the import interface must be determined according to our time unit.
        /// </summary>
        /// <param name="attributeName">The attribute name</param>
        /// <param name="messageId">The message id</param>
        /// <param name="value">The value of the new attribute value [ms]</param>
        /// <returns></returns>
        private bool AttributeGenMsgDelayTime(string attributeName, uint messageId, Int32 value)
        {
            if (Context.IdToIPduFrameMapping.ContainsKey(messageId) == false)
            {
                return true; // in case a global attribute value is set for all messages and the current message id is not contained in the context, just ignore the value here.
            }

            var frame = Context.IdToIPduFrameMapping[messageId] as SignalIPduValue;
            if (null != frame)
            {
                if (true == CreateTransmisssionModeConditionEvent(frame))
                {
                    // The DBC value is in milliseconds and is stored in seconds: 20 becomes 0.02.
                    var result = frame.IPduTimingSpecification.TrySetMinimumDelay(value / 1000.0);
                    if (!result)
                    {
                        return SubmitWarningMessage(new InvalidValueWarningMsg(value, attributeName),
                                                    result);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Attribute (Ba_Def_DEf, BA_) and indicates the cycle in which a Frame is sent.
        /// </summary>
        /// <param name="attributeName">The attribute name</param>
        /// <param name="messageId">The message id</param>
        /// <param name="value">The value of the new attribute</param>
        /// <returns></returns>
        private bool AttributeGenMsgCycleTime(string attributeName, uint messageId, Int32 value)
        {
            if (Context.IdToIPduFrameMapping.ContainsKey(messageId) == false)
            {
                return true; // in case a global attribute value is set for all messages and the current message id is not contained in the context, just ignore the value here.
            }
            var frame = Context.IdToIPduFrameMapping[messageId] as SignalIPduValue;
            if (null != frame)
            {
                if (true == CreateTransmissionModeConditionCyclic(frame))
                {
                    // For example GenMsgCycleTime 100 and GenMsgCycleTimeus 100000 both store a
                    // period of 0.1 seconds.
                    var result = frame.IPduTimingSpecification.TransmissionModeDeclaration.TransmissionModeTrueTiming.CyclicTiming.TimePeriod.TrySetValue(value / (attributeName == "GenMsgCycleTimeus" ? 1000000.0 : 1000.0));
                    if (!result)
                    {
                        return SubmitWarningMessage(new InvalidValueWarningMsg(value, attributeName),
                                                    result);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Only if the attribute (BA_ declaration) and "GenMsgNrOfRepetition" one of or "GenMsgDelayTime" are placed together, the function is called.
        /// </summary>
        /// <param name="signalIPdu">The signal IPDU.</param>
        /// <returns></returns>
        private static bool CreateTransmisssionModeConditionEvent(SignalIPduValue signalIPdu)
        {
            if (null != signalIPdu)
            {
                // Each missing level is created in order: declaration, true timing, then event
                // timing. Existing levels are reused, so cyclic and event timing share one
                // declaration. The first failing setter returns false.
                if (signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration == null)
                {
                    var transmissionModeDeclaration = new TransmissionModeDeclaration(signalIPdu.IPduTimingSpecification);
                    var result = signalIPdu.IPduTimingSpecification.TrySetTransmissionModeDeclaration(transmissionModeDeclaration);
                    CheckResult(signalIPdu.IPduTimingSpecification, result);
                    if (!result)
                    {
                        return false;
                    }
                }
                if (signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration.TransmissionModeTrueTiming == null)
                {
                    var transmissionModeTiming = new TransmissionModeTiming(
                        signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration);
                    var result = signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration.
                        TrySetTransmissionModeTrueTiming(transmissionModeTiming);
                    CheckResult(signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration, result);
                    if (!result)
                    {
                        return false;
                    }
                }
                if (signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration.TransmissionModeTrueTiming.EventControlledTiming
                    == null)
                {
                    var eventControlledTiming = new EventControlledTiming(
                        signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration.TransmissionModeTrueTiming);
                    var result =
                        signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration.TransmissionModeTrueTiming.
                            TrySetEventControlledTiming(eventControlledTiming);
                    CheckResult(signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration.TransmissionModeTrueTiming, result);
                    if (!result)
                    {
                        return false;
                    }
                }
                // A transmission mode condition is added only if none exists, so repeated
                // attributes do not add more.
                if (signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration.TransmissionModeConditions.Count == 0)
                {
                    signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration.AddNewTransmissionModeCondition();
                }
            }
            return true;
        }

        /// <summary>
        /// Only if the attribute (BA_ declaration) and "GenMsgCycleTime" is placed together, the function is called.
        /// </summary>
        /// <param name="signalIPdu">The signal IPdu</param>
        /// <returns></returns>
        private static bool CreateTransmissionModeConditionCyclic(SignalIPduValue signalIPdu)
        {
            if (null != signalIPdu)
            {
                // This builds the same chain as the event variant, but ends at the cyclic timing's
                // TimePeriod, which the caller then sets.
                if (signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration == null)
                {
                    var transmissionModeDeclaration = new TransmissionModeDeclaration(signalIPdu.IPduTimingSpecification);
                    var result = signalIPdu.IPduTimingSpecification.TrySetTransmissionModeDeclaration(transmissionModeDeclaration); CheckResult(signalIPdu.IPduTimingSpecification, result);
                    if (!result)
                    {
                        return false;
                    }
                }
                if (signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration.TransmissionModeTrueTiming == null)
                {
                    var transmissionModeTiming = new TransmissionModeTiming(
                        signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration);
                    var result = signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration.
                        TrySetTransmissionModeTrueTiming(transmissionModeTiming);
                    CheckResult(signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration, result); if (!result)
                    {
                        return false;
                    }
                }
                if (signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration.TransmissionModeTrueTiming.CyclicTiming == null)
                {
                    var cyclicTiming = new CyclicTiming(
                        signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration.TransmissionModeTrueTiming);
                    var result = signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration.TransmissionModeTrueTiming.
                        TrySetCyclicTiming(cyclicTiming);
                    CheckResult(signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration.TransmissionModeTrueTiming, result); if (!result)
                    {
                        return false;
                    }
                }
                // The period object is created empty; AttributeGenMsgCycleTime writes its value
                // afterwards.
                if (signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration.TransmissionModeTrueTiming.CyclicTiming.TimePeriod == null)
                {
                    var timeRangeType = new TimeRangeType(
                        signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration.TransmissionModeTrueTiming.CyclicTiming);
                    var result =
                        signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration.TransmissionModeTrueTiming.
                            CyclicTiming.TrySetTimePeriod(timeRangeType);
                    CheckResult(signalIPdu.IPduTimingSpecification.TransmissionModeDeclaration.TransmissionModeTrueTiming.CyclicTiming, result);
                    if (!result)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Create a comment for each dbc modell instance
        /// </summary>
        /// <param name="type">The DBC type</param>
        /// <param name="messageID">The message id</param>
        /// <param name="signalName">The signal name</param>
        /// <param name="text">The comment text</param>
        private void CreateComment(int type, uint messageID, string signalName, string text)
        {
            // Type 2 is a message comment and type 3 a signal comment. All other types, such as
            // node comments, are ignored.
            var cmBO = type == 2; //Message
            var cmSG = type == 3; //Signal

            // CM_ lines run during the parse, before the renaming passes, so signal names still
            // match the DBC names here.
            if (false == cmBO && false == cmSG) return;

            // the first frame triggering with a matching identifier is used
            var frameTriggering =
                ((PhysicalChannelValue)channel).FrameTriggerings.Cast<CanFrameTriggeringValue>()
                .Where(triggering => null != triggering)
                .Where(triggering => null != triggering.Frame)
                .Where(triggering => triggering.Identifier == messageID)
                    .FirstOrDefault();

            //Frame triggering with messageID found
            if (frameTriggering != null)
            {
                //set frame description
                if (true == cmBO)
                {
                    // The frame is matched by identifier. With duplicate ids, only the first
                    // matching triggering and its frame get the comment.
                    frameTriggering.TrySetDescription(text);
                    frameTriggering.Frame.TrySetDescription(text);
                }

                // Every PDU of the frame is visited, including the static and dynamic part IPdus
                // of a multiplexed message, because a signal may sit in any of them.
                foreach (var pduToFrameMapping in frameTriggering.Frame.PduToFrameMappings)
                {
                    if (true == cmBO)
                    {
                        pduToFrameMapping.TrySetDescription(text);
                    }
                    var iPdu = pduToFrameMapping.Pdu as IPduValue;
                    if (null != iPdu)
                    {
                        if (iPdu is SignalIPduValue)
                        {
                            CreateSignalComment((SignalIPduValue) iPdu, signalName, text, cmBO, cmSG);
                        }
                        else if (iPdu is MultiplexedIPduValue)
                        {
                            var multiplexedIPdu = (MultiplexedIPduValue) iPdu;

                            // A signal comment is applied in each part that has a matching signal,
                            // so a name present in several parts is commented in all of them.
                            if (multiplexedIPdu.StaticPart != null && multiplexedIPdu.StaticPart.IPdu != null)
                            {
                                CreateSignalComment(multiplexedIPdu.StaticPart.IPdu, signalName, text, cmBO, cmSG);
                            }

                            foreach (var dynamicPart in multiplexedIPdu.DynamicParts)
                            {
                                if (dynamicPart.IPdu != null)
                                {
                                    CreateSignalComment(dynamicPart.IPdu, signalName, text, cmBO, cmSG);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create specific comment for signal IPDU including transitive closure
        /// </summary>
        /// <param name="signalIPdu">The singal IPDU</param>
        /// <param name="signalName"></param>
        /// <param name="text"></param>
        /// <param name="cmBO"></param>
        /// <param name="cmSG"></param>
        private static void CreateSignalComment(SignalIPduValue signalIPdu, string signalName, string text,
            bool cmBO, bool cmSG)
        {
            // Message comments go to the IPdu and all its triggerings. Signal comments go to one
            // mapping and to the elements reachable from it.
            if (null != signalIPdu)
            {
                if (true == cmBO)
                {
                    signalIPdu.TrySetDescription(text);
                    foreach (
                        IPduTriggeringValue iPduTriggering in signalIPdu.IPduTriggerings.AliveTargets)
                    {
                        iPduTriggering.TrySetDescription(text);
                    }
                }
                if (true == cmSG)
                {
                    //The same signal could be mapped twice to the same IPDU - we need the mapping directly
                    var signalToIPDuMappings =
                        signalIPdu.SignalToPduMappings.Where(mapping => null != mapping.Signal);
                    // The mapping is matched by ISignal name, and only the first match in this
                    // IPdu is commented. ISignals whose name was made unique no longer match the
                    // DBC name.
                    var mapping = signalToIPDuMappings.Where(m => m.Signal.Name == signalName).Where(
                        m => null != m.Signal.SystemSignal).FirstOrDefault();
                    if(null != mapping)
                    {
                        mapping.TrySetDescription(text);
                        mapping.Signal.TrySetDescription(text);
                        mapping.Signal.SystemSignal.TrySetDescription(text);
                        foreach (
                            ISignalTriggeringValue signalTriggering in mapping.Signal.ISignalTriggerings.AliveTargets)
                        {
                            signalTriggering.TrySetDescription(text);
                        }
                        if (mapping.Signal.SystemSignal is SystemSignalValue)
                        {
                            var systemSignal = (SystemSignalValue)mapping.Signal.SystemSignal;
                            // Data types and scalings with a library link keep their description.
                            if (null != systemSignal.DataType && !systemSignal.DataType.HasLibraryLink)
                            {
                                systemSignal.DataType.TrySetDescription(text);
                                if (null != systemSignal.DataType.Scaling && systemSignal.DataType.Scaling.HasLibraryLink == false)
                                {
                                    systemSignal.DataType.Scaling.TrySetDescription(text);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// correct duplicate signal instance names, as these are not allowed in tresos
        /// </summary>
        private void TresosCorrectSignalInstanceNames()
        {
            // The dictionary only has entries for signals that reused a name with a different bit
            // count, so most imports stop here.
            if (Context.SignalToIpduMappingDictionary.Keys.Count <= 0)
            {
                return; //Nothing to rename
            }

            var enumerator = Context.SignalToIpduMappingDictionary.GetEnumerator();
            while (enumerator.MoveNext())
            {
                bool foundSig = false;
                // The first mapping whose name equals the signal name is added to the group. This
                // is the first instance, which CreateSignal did not record itself.
                foreach (var signalIPdu in signalIPduFolder.SignalIPdus)
                {
                    foreach (var mapping in signalIPdu.SignalToPduMappings)
                    {
                        // Adding to the list is allowed during enumeration because only the list
                        // changes, not the dictionary.
                        if (mapping.Name.Equals(enumerator.Current.Key))
                        {
                            enumerator.Current.Value.Add(mapping);
                            foundSig = true;
                            break;
                        }
                    }
                    if (foundSig)
                    {
                        break;
                    }
                }
                // Each group is sorted and renamed separately.
                TresosReorderMappings(enumerator.Current.Value, enumerator.Current.Key);
            }
        }

        /// <summary>
        /// Correct the signal instance mapping order
        /// </summary>
        /// <param name="signalToIpduMappingList">The Mapping list.</param>
        /// <param name="namePrefix">The name prefix.</param>
        private void TresosReorderMappings(List<ISignalToIPduMappingValue> signalToIpduMappingList, string namePrefix)
        {
            // The sort uses the message ids recorded in CreateSignal. If sorting throws, a warning
            // is issued and this group keeps its names.
            try
            {
                // this is a list of mappings for a set of signals, that have the same name (and bit count)
                // these signals are usually mapped within _two_ IPDUs:
                // in our context these may be identified by firsts: an instance of a signal in message 1 must have the same message id as an instance
                // of a signal in mesage 2 since the signals are simlar - beside the special case in indeo wired
                signalToIpduMappingList.Sort(new SignalToIpduMappingComparer(Context.SignalInstanceToMessageIdMapping));
            }
            catch (Exception ex)
            {
                SubmitWarningMessage(new DbcFileWarningMessage(ex.Message, 0));
                return;
            }

            //rename signal by their ids
            foreach (var signalInstance in signalToIpduMappingList)
            {
                // A temporary name is set first so that the final names cannot clash with names
                // still held by other members of the group. It is the Id's string form with "-"
                // removed, prefixed with "A" so it starts with a letter.
                var tmpName = "A" + signalInstance.Id.ToString().Replace("-", string.Empty);

                signalInstance.TrySetName(tmpName);

                if (signalInstance.Signal != null && signalInstance.Signal.SystemSignal != null)
                {
                    signalInstance.Signal.SystemSignal.TrySetName(signalInstance.Name);
                }
            }

            //rename signals so that those are the names of the dbc file again
            TresosRenameSignalAndDependentElements(namePrefix, signalToIpduMappingList[0]);

            // After sorting, the first mapping gets the DBC name and the rest get numbered
            // suffixes. For example, Speed, Speed_1 and Speed_2.
            for (int i = 1; i < signalToIpduMappingList.Count; i++)
            {
                TresosRenameSignalAndDependentElements(namePrefix + "_" + i, signalToIpduMappingList[i]);
            }
        }

        /// <summary>
        /// Rename a signal by its name, and the name of all dependent elements
        /// -> signal triggering
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="signalInstance"></param>
        private static void TresosRenameSignalAndDependentElements(string name, ISignalToIPduMappingValue signalInstance)
        {
            // The mapping, ISignal, system signal and every triggering get the same name. Failed
            // renames are ignored.
            signalInstance.TrySetName(name);

            if (signalInstance.Signal == null)
            {
                return;
            }
            signalInstance.Signal.TrySetName(name);

            if (signalInstance.Signal.SystemSignal != null)
            {
                signalInstance.Signal.SystemSignal.TrySetName(name);
            }

            foreach (ISignalTriggeringValue signalTriggering in signalInstance.Signal.ISignalTriggerings.AliveTargets)
            {
                signalTriggering.TrySetName(name);
            }
        }

        #endregion CreatorMethods

        #region Corrector functions

        /// <summary>
        /// Convert single IPDU to a multiplexed IPDU: move the IPdu, frame and signal
        /// mappings to the static part
        /// </summary>
        /// <param name="signalIPdu">The signal IPdu.</param>
        /// <returns>The new multiplexed IPdu</returns>
        private MultiplexedIPduValue ConvertSignalIPduToMultiplexedIPdu(SignalIPduValue signalIPdu)
        {
            // The multiplexed IPdu takes over the signal IPdu's length, which later selector and
            // part allocations check against.
            var multiplexedIPdu = multiplexedIPduFolder.AddNewMultiplexedIPdu();
            CheckResult(multiplexedIPdu, multiplexedIPdu.TrySetLength(signalIPdu.Length));
            // The reverse id entry is moved so that IPduToIdMapping keeps exactly one entry per
            // live IPdu.
            if (Context.IPduToIdMapping.ContainsKey(signalIPdu))
            {
                Context.IPduToIdMapping.Add(multiplexedIPdu, Context.IPduToIdMapping[signalIPdu]);
                Context.IPduToIdMapping.Remove(signalIPdu);
            }

            // Every frame is searched, not only the current one, so any mapping that points to the
            // old IPdu is redirected.
            foreach(var frame in frameFolder.Frames)
            {
                foreach(var pduMapping in frame.PduToFrameMappings)
                {
                    if(pduMapping.Pdu == signalIPdu)
                        CheckResult(pduMapping, pduMapping.TrySetPdu(multiplexedIPdu));
                }
            }
            
            // A static part is created only when the message already has signals; otherwise the
            // multiplexed IPdu starts without one.
            if (signalIPdu.SignalToPduMappings.Count > 0)
            {
                // Bit count 0 skips the allocation step, so the part stays empty until the
                // correction pass sizes it.
                CheckResult(multiplexedIPdu,
                            multiplexedIPdu.TrySetStaticPart(CreateNewStaticPart(0, 0, 1, multiplexedIPdu)));
                var signalIPduDummy = multiplexedIPdu.StaticPart.IPdu;
                CheckResult(signalIPduDummy, signalIPduDummy.TrySetLength(multiplexedIPdu.Length));
                // Moving index 0 to the end each time keeps the signal order. The loop ends
                // because every move shortens the source list.
                while (signalIPdu.SignalToPduMappings.Count > 0)
                {
                    signalIPdu.MoveSignalToPduMappingTo(signalIPdu.SignalToPduMappings[0], signalIPduDummy.SignalToPduMappings,
                                                signalIPduDummy.SignalToPduMappings.Count);
                }
            }
            // The triggering from the last BO_ belongs to this message, so it is redirected to the
            // multiplexed IPdu before the old IPdu is removed.
            CheckResult(Context.IpduTriggeringSender, Context.IpduTriggeringSender.TrySetIPdu(multiplexedIPdu));

            // The old IPdu's name is reused after removal, so the multiplexed IPdu keeps the DBC
            // message name.
            signalIPduFolder.TryRemoveSignalIPdu(signalIPdu);
            CheckResult(multiplexedIPdu, multiplexedIPdu.TrySetName(signalIPdu.Name));
            if (null != multiplexedIPdu.StaticPart)
            {
                // The static part was named before the multiplexed IPdu had its final name, so it
                // is renamed here.
                var name = multiplexedIPdu.Name + Resources.StaticPartPostFix;
                CheckResult(multiplexedIPdu.StaticPart, multiplexedIPdu.StaticPart.TrySetName(name));
                if (null != multiplexedIPdu.StaticPart.IPdu)
                {
                    CheckResult(multiplexedIPdu.StaticPart.IPdu,
                                multiplexedIPdu.StaticPart.IPdu.TrySetName(name));
                    // The static part's IPdu gets its own triggering with the same ports as the
                    // message triggering, so it reaches the same ECUs.
                    var iPduTriggering = channel.AddNewIPduTriggering(multiplexedIPdu.StaticPart.IPdu);
                    CheckResult(iPduTriggering, iPduTriggering.TrySetName(multiplexedIPdu.StaticPart.Name));
                    foreach (var iPduPort in Context.IpduTriggeringSender.IPduPorts.AliveTargets.OfType<IPduPortValue>())
                    {
                        iPduTriggering.AddIPduPort(iPduPort);
                    }
                }
            }
            return multiplexedIPdu;
        }

        /// <summary>
        /// Correct Bit size of IPDu and static and dynamic parts within a multiplexed
        /// IPdu
        /// </summary>
        private void CorrectAllMultiplexedPartInformation()
        {
            // This runs after the parse, when every signal of each part is known. Parts without an
            // IPdu are skipped by the callee.
            foreach (var multiplexedIPdu in multiplexedIPduFolder.MultiplexedIPdus)
            {
                CorrectMultiplexedPartInformation(multiplexedIPdu.StaticPart);
                foreach (var dynamicPart in multiplexedIPdu.DynamicParts)
                {
                    CorrectMultiplexedPartInformation(dynamicPart);
                }
            }
        }

        /// <summary>
        /// Correct Bit size of IPDu and static and dynamic parts of a multiplexed part
        /// </summary>
        /// <param name="multiplexedPart"> The multiplexed part. </param>
        private void CorrectMultiplexedPartInformation(MultiplexedPartValue multiplexedPart)
        {
            // A multiplexed IPdu without a static part passes null here, which is skipped.
            if(null == multiplexedPart || null == multiplexedPart.IPdu)
            {
                return;
            }

            var iPdu = multiplexedPart.IPdu;

            if (iPdu.SignalToPduMappings.Count > 0)
            {
                // check and calculate if a mixed byte order is issued in multiplexed parts
                ByteOrderEnum byteOrder;
                // The part's byte order comes from its signals. Mixed orders still set the
                // reported order, but also issue a warning.
                var bMixedByteOrder = BusImportSignalHelper.CheckIsMixedByteOrder(iPdu, out byteOrder);
                CheckResult(multiplexedPart, multiplexedPart.TrySetPduMultiplexerDataPartByteOrder(byteOrder));
                if (bMixedByteOrder)
                {
                    SubmitWarningMessage(new MixedByteOrderInMultiplexedPartWarningMessage(multiplexedPart, multiplexedPart.Owner));
                }

                // check and calculate the require minimum size of the multiplexed part and correct the exising size(dynamic / static part)
                int maxLeastSignifigantBit = Int32.MinValue;
                // These hold the span of all valid allocations: the highest last used bit and the
                // fewest free leading bits.
                int minFreeLeadingMessageBits = Int32.MaxValue;
                foreach (var signalToIpduMapping in iPdu.SignalToPduMappings)
                {
                    var signalFormat = signalToIpduMapping.PackingByteOrder == ByteOrderEnum.BigEndian
                                        ? BusImportSignalFormat.BigEndian
                                        : BusImportSignalFormat.LittleEndian;
                    // A mapping without a start position is treated as starting at bit 0.
                    var startBit = signalToIpduMapping.StartPosition == null ? 0 : (int)signalToIpduMapping.StartPosition;
                    var length =
                        ((SystemSignalValue)signalToIpduMapping.Signal.SystemSignal).Length;

                    // This uses the IPdu length from the parse; it is replaced only after this
                    // loop, so the order matters.
                    var signalAllocation = BusImportSignalHelper.GetSignalAllocation(startBit, length, signalFormat, iPdu.Length);
                    if (signalAllocation.IsValid)
                    {
                        maxLeastSignifigantBit = System.Math.Max(maxLeastSignifigantBit, signalAllocation.MessageArrayLastBitUsed);
                        minFreeLeadingMessageBits = System.Math.Min(minFreeLeadingMessageBits, signalAllocation.FreeLeadingMessageBits);
                    }
                }

                // For example, signals that end at bits 15 and 23 with 8 and 12 free leading bits
                // give 23 - 8 + 1 = 16.
                int iPduLength = maxLeastSignifigantBit - minFreeLeadingMessageBits + 1;
                CheckResult(multiplexedPart, multiplexedPart.TrySetBitLength(iPduLength));

                // A little-endian part starts at the first used bit. A big-endian part starts at
                // the last used bit, converted to a signal index.
                switch (multiplexedPart.PduMultiplexerDataPartByteOrder)
                {
                    case ByteOrderEnum.LittleEndian:
                        CheckResult(multiplexedPart, multiplexedPart.TrySetStartPosition(minFreeLeadingMessageBits));
                        break;
                    case ByteOrderEnum.BigEndian:
                        CheckResult(multiplexedPart, multiplexedPart.TrySetStartPosition(BusImportSignalIndexConverter.GetArrayToSignalIndex(maxLeastSignifigantBit)));
                        break;
                }
                // The part IPdu shrinks to exactly the bits its signals use.
                CheckResult(iPdu, iPdu.TrySetLength(iPduLength));

                // correct the signal mapping start position IN A SECOND PASS if a previous mapping had to be started earlier
                // i.e. shifting subsequent signal mappings to the right
                if (minFreeLeadingMessageBits > 0)
                {
                    // After shrinking, every mapping is rebased by the leading bits that were cut,
                    // so positions are relative to the part start.
                    foreach (var signalToIpduMapping in iPdu.SignalToPduMappings)
                    {
                        var signalFormat = signalToIpduMapping.PackingByteOrder == ByteOrderEnum.BigEndian
                                            ? BusImportSignalFormat.BigEndian
                                            : BusImportSignalFormat.LittleEndian;
                        var startBit = signalToIpduMapping.StartPosition == null ? 0 : (int)signalToIpduMapping.StartPosition;

                        // The first loop read each position before any of them changed, so this
                        // pass cannot affect the span computed above.
                        var correctedBit = BusImportSignalHelper.MoveLSBitBackToStart(signalFormat, startBit, minFreeLeadingMessageBits);

                        CheckResult(signalToIpduMapping, signalToIpduMapping.TrySetStartPosition(correctedBit));
                    }
                }
            }
            else
            {
                // no signals in this message: set signal part information to Zero
                CheckResult(multiplexedPart, multiplexedPart.TrySetStartPosition(0));
                // An empty part is given zero size and a fixed big-endian order, so it occupies no
                // bits.
                CheckResult(multiplexedPart, multiplexedPart.TrySetBitLength(0));
                CheckResult(multiplexedPart, multiplexedPart.TrySetPduMultiplexerDataPartByteOrder(ByteOrderEnum.BigEndian));
                CheckResult(iPdu, iPdu.TrySetLength(0));
            }
        }
        #endregion Corrector functions

        #region Logging functions

        /// <summary>
        /// Submits the error message to the SystemDesk error log. Any subsequent messages are appended to previously logged messages.
        /// Same messages to not result in unlimited log enrties. If a message has alreay bee logged an counter is added to the message
        /// to indicate the frequency.
        /// </summary>
        /// <param name="message">The message.</param>
        private void SubmitMessage(RawMessage message)
        {
            // Messages are compared by their text. A text that has already been submitted is only
            // counted and never shown again.
            var messageText = MessageForwarder.GetMessageText(message);
            if (errorMessagesCount.ContainsKey(messageText))
            {
                errorMessagesCount[messageText] = errorMessagesCount[messageText] + 1;
                return;
            }

            if (false == errorMessagesCount.ContainsKey(messageText))
            {
                // This prefix matches only the English parser messages, which the "ENG" argument
                // in Import selects. These messages are collected rather than shown immediately.
                if (messageText.StartsWith("Unknown keyword or EOF without CR&LF in line"))
                {
                    // we only submit this message once
                    if (null == unknownKeyWordMessage)
                    {
                        // remember for later
                        unknownKeyWordMessage = message;
                    }
                    else
                    {
                        unknownKeyWordMessage.AddChild(message);
                    }
                    errorMessagesCount.Add(messageText, 1);
                    return;
                }

                // The text is recorded before submission, so a later identical message is
                // suppressed.
                errorMessagesCount.Add(messageText, 1);
                importPlugin.SubmitMessage(message);
            }
        }

        /// <summary>
        /// Calls the SystemDesk ErrorForwarder to display the error message specified in the given RawMessage to the user
        /// and logs it into the SystemDesk Error Log file actually in use.
        /// Additionally the result from the kernel is appended to the message with the specified "result" hint.
        /// </summary>
        /// <param name="message">The message to pass to the ErrorForwarder.</param>
        /// <param name="result">A SystemDesk kernel result that hints for that message</param>
        /// <returns>Always false to let this function be used in the "return SubmitErrorMessage(..)" style.</returns>
        private bool SubmitErrorMessage(RawMessage message, ElementCheckResult result)
        {
            // A failed kernel result is attached as a child message before submission.
            if (!result)
            {
                message.AddChild(result.Message);
            }

            return SubmitErrorMessage(message);
        }

        /// <summary>
        /// Calls the SystemDesk ErrorForwarder to display the error message specified in the given RawMessage to the user
        /// and logs it into the SystemDesk Error Log file actually in use.
        /// </summary>
        /// <param name="message">The message to pass to the ErrorForwarder.</param>
        /// <returns>Always false to let this function be used in the "return SubmitErrorMessage(..)" style.</returns>
        private bool SubmitErrorMessage(RawMessage message)
        {
            // Duplicate suppression also applies to errors: a repeated error is not shown again,
            // but it still invalidates the import.
            SubmitMessage(message);
            // Clearing the context drops the ECUs and message maps, so callbacks that still run
            // before the parser stops find an empty state.
            Context.Clear();
            conversionValid = false;
            return false;
        }

        /// <summary>
        /// Calls the SystemDesk ErrorForwarder to display the warning message specified in the given RawMessage to the user
        /// and logs it into the SystemDesk Error Log file actually in use.
        /// Additionally the result from the kernel is appended to the message with the specified "result" hint.
        /// </summary>
        /// <param name="message">The message to pass to the ErrorForwarder.</param>
        /// <param name="result">A SystemDesk kernel result that hints for that message</param>
        /// <returns>Always true to let this function be used in the "return SubmitWarningMessage(..)" style.</returns>
        private bool SubmitWarningMessage(RawMessage message, ElementCheckResult result)
        {
            if (!result)
            {
                message.AddChild(result.Message);
            }

            return SubmitWarningMessage(message);
        }

        /// <summary>
        /// Calls the SystemDesk ErrorForwarder to display the warning message specified in the given RawMessage to the user
        /// and logs it into the SystemDesk Error Log file actually in use.
        /// </summary>
        /// <param name="message">The message to pass to the ErrorForwarder.</param>
        /// <returns>Always true to let this function be used in the "return SubmitWarningMessage(..)" style.</returns>
        private bool SubmitWarningMessage(RawMessage message)
        {
            // Warnings never set conversionValid to false, so they cannot discard the import.
            SubmitMessage(message);
            return true;
        }

        /// <summary>
        /// Traverses through all InnerException instances and builds a string that contains the messages converted with something " - " as delimiter between them.
        /// </summary>
        /// <param name="ex">The exception</param>
        /// <returns>String representation of the exception</returns>
        internal static string GetExceptionText(System.Exception ex)
        {
            // Messages are joined from the outermost to the innermost, skipping empty ones. For
            // example, outer "Import failed" with inner "Bad value" gives "Import failed - Bad
            // value".
            StringBuilder messageBuilder = new StringBuilder();
            if (!string.IsNullOrEmpty(ex.Message))
            {
                messageBuilder = new StringBuilder(ex.Message);
            }
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    if (messageBuilder.Length > 0)
                    {
                        messageBuilder.Append(" - ");
                    }
                    messageBuilder.Append(ex.Message);
                }
            }
            return messageBuilder.ToString();
        }

        /// <summary>
        /// Checks if a call to a SystemDesk object over its kernel interface was successfull or if a warning
        /// message must be issued.
        /// </summary>
        /// <param name="element">The SystemDesk element that was accessed th the kernel.</param>
        /// <param name="result">the result object returned by the kernel call.</param>
        private static void CheckResult(BaseElement element, ElementCheckResult result)
        {
            // A failed kernel call only issues a warning: the import continues and stays valid.
            // These warnings go out directly and bypass the duplicate counting in SubmitMessage.
            if (!result)
            {
                string elementIdentfier;
                var namedElement = element as INamedEntity;
                if (null != namedElement)
                {
                    elementIdentfier = "'" + namedElement.Name + "'";
                }
                else
                {
                    elementIdentfier = string.Empty;
                }
                // element is dereferenced here, so it must not be null when the result has failed.
                var warning = new FileReadingWarningMessage(elementIdentfier, element.ElementType, result.MessageText);
                warning.Submit();
            }
        }

        #endregion Logging functions
    }
}
