using System.Net;
using System.Net.Sockets;

/// <summary>
/// Gives JFSocket the address to connect to and its family, so an IPv6-only network gets an
/// IPv6 address.
/// </summary>
public class IPV4ToIPV6
{
    /// <summary>
    /// A literal IPv4 address is returned as it is (InterNetwork). A literal IPv6 address, or a
    /// host name resolved through DNS, gives its (first) address and that address's family.
    /// </summary>
    public void GetIPType(string host, string port, out string newIp, out AddressFamily family)
    {
        newIp = host;
        family = AddressFamily.InterNetwork;
        if (string.IsNullOrEmpty(host))
        {
            return;
        }
        IPAddress address;
        if (IPAddress.TryParse(host, out address))
        {
            newIp = address.ToString();
            family = address.AddressFamily;
            return;
        }
        try
        {
            IPAddress[] list = Dns.GetHostAddresses(host);
            if (list.Length > 0)
            {
                newIp = list[0].ToString();
                family = list[0].AddressFamily;
            }
        }
        catch (SocketException)
        {
            // Unresolved: the host name is kept with the default family.
        }
    }
}
