/*
 * Which process runs which office-integration use case; Empty when none runs.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business
{
    using AppComponents.Interfaces.OfficeIntegration;

    /// <summary>
    /// Empty is the struct's default value, with process id 0 and the zero value of each enum.
    /// </summary>
    public struct OiProcessInformation
    {
        public static readonly OiProcessInformation Empty = new OiProcessInformation();

        public OiProcessInformation(int processId, OiApplication application, OiUseCase useCase)
        {
            ProcessId = processId;
            Application = application;
            UseCase = useCase;
        }

        /// <summary>
        /// The setters are private, so only the constructor assigns these values and an instance
        /// never changes afterwards.
        /// </summary>
        public int ProcessId { get; private set; }

        public OiApplication Application { get; private set; }

        public OiUseCase UseCase { get; private set; }
    }
}
