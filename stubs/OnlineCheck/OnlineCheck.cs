// Stand-in for Crosstales OnlineCheck: whether the internet is reachable. It starts from the
// machine's network state; the host (`online on|off`) and tests set it.
namespace Crosstales.OnlineCheck
{
    public static class OnlineCheck
    {
        static bool? available;

        public static bool isInternetAvailable
        {
            get { return available ?? (available = System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable()).Value; }
            set { available = value; }
        }
    }
}
