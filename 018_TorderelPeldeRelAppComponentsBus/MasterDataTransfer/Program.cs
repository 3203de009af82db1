/*
 * The master-data transfer run. Builds the root work item with the transfer's services and runs
 * the GUID assignment (single argument AssignGuid) or the transfer with the options named on the
 * command line: each argument is a property path of DataTransferOptions with an optional value
 * (default true), e.g. Clients FilterClients.NoFilter Orders FilterOrders.FilterOrderYear=2024.
 * Exit code 0 when the result lets work go on, 1 when it does not.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using Torderel.Framework.ApplicationModel;
    using Torderel.Framework.Messages;
    using Torderel.Framework.WorkItemModel;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions.MasterDataTransfer;

    /// <summary>
    /// Runs as a console program: Main creates it, runs it through the framework and returns the
    /// exit code that Start leaves in _exitCode. Start has to register the services first, because
    /// the exception handler and every manager are then taken from the root work item. Both
    /// branches print the protocol path after their run. An exception in either branch is written
    /// to standard error, and the exit code stays at 1.
    /// </summary>
    internal sealed class Program : Application<WorkItem>
    {
        private readonly string[] _arguments;
        /// <summary>
        /// Starts at 1, so a run that throws before it sets a result reports failure.
        /// </summary>
        private int _exitCode = 1;

        private Program(string[] arguments)
        {
            _arguments = arguments;
        }

        [STAThread]
        private static int Main(string[] args)
        {
            var program = new Program(args);
            program.Run();
            return program._exitCode;
        }

        protected override void Start()
        {
            AppComponentsServices.AddTo(RootWorkItem);
            DmsMasterDataTransferUnhandledExceptionHandler.Init(RootWorkItem.Services.Get<IMessageManager>(), "PELDEREL classic Stammdatenübernahme", RootWorkItem);
            try
            {
                // AssignGuid counts only as the single argument; next to other arguments it is
                // read as an option path like the rest.
                if (_arguments.Length == 1 && _arguments[0].Equals("AssignGuid", StringComparison.OrdinalIgnoreCase))
                {
                    _exitCode = RootWorkItem.Services.Get<IGuidAssignManager>(true).ExecuteAssignGuid(null).CheckContinueWorkAllowed() ? 0 : 1;
                    Console.WriteLine("Protocol: {0}", RootWorkItem.Services.Get<IProtocolMasterDataTransferManager>(true).GetProtocolPath());
                    return;
                }

                var options = new DataTransferOptions();
                foreach (var argument in _arguments)
                {
                    // The text before the first '=' is split at dots. The leading names walk down
                    // through nested option objects, and the last name picks the property to set.
                    // Example: FilterOrders.FilterOrderYear=2024 reads options.FilterOrders and
                    // then sets its FilterOrderYear.
                    var path = argument.Split('=')[0].Split('.');
                    object target = options;
                    foreach (var name in path.Take(path.Length - 1))
                    {
                        // Names match without regard to case; a name with no such property gives
                        // null, and the call on it ends the run in the catch below.
                        target = target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).GetValue(target, null);
                    }

                    var property = target.GetType().GetProperty(path.Last(), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    // Everything after the first '=' is the value, so the value may itself contain
                    // '='; a bare name sets true.
                    var value = argument.Contains("=") ? argument.Substring(argument.IndexOf('=') + 1) : "true";
                    // A Guid property is built from the text; other types, with a nullable type
                    // reduced to its underlying type, are converted with the invariant culture,
                    // e.g. "2024" becomes 2024 for an int? property.
                    property.SetValue(target, property.PropertyType == typeof(Guid) ? new Guid(value) : Convert.ChangeType(value, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType, CultureInfo.InvariantCulture), null);
                }

                var result = new DataTransferResult();
                RootWorkItem.Services.Get<IMasterDataTransferManager>(true).ExecuteMasterDataTransfer(null, options, result);
                Console.WriteLine("Protocol: {0}", RootWorkItem.Services.Get<IProtocolMasterDataTransferManager>(true).GetProtocolPath());
                // The exit code comes from the result's own check, not from the call returning
                // without an exception.
                _exitCode = result.CheckContinueWorkAllowed() ? 0 : 1;
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine(DmsMasterDataTransferUnhandledExceptionHandler.GetMessage(RootWorkItem, exception, true));
            }
        }
    }
}
