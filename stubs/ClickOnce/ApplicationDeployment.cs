// Stand-in for ClickOnce deployment (System.Deployment.Application.ApplicationDeployment), which Mono does not have: a
// program run here was not installed by ClickOnce, so it is never network deployed and has no current deployment.
namespace System.Deployment.Application
{
    public class ApplicationDeployment
    {
        private ApplicationDeployment() { }

        public static bool IsNetworkDeployed => false;

        public static ApplicationDeployment CurrentDeployment => throw new InvalidOperationException("This application was not installed by ClickOnce.");

        public Version CurrentVersion { get; }

        public DateTime TimeOfLastUpdateCheck { get; }

        public Uri UpdateLocation { get; }
    }
}
