/*
 * Returns an identifier for the device, used by ULogin and ULoginControl as the MAC address field
 * of their packets.
 */
using System.Net.NetworkInformation;
using UnityEngine;

public class NetworkInfo : MonoBehaviour
{

    /// <summary>
    /// 获取MAC地址
    /// </summary>
    /// <returns></returns>
    public static string GetMacAddress()
    {

        // On Android, Unity's device identifier is returned instead of a hardware address.
        if (Application.platform == RuntimePlatform.Android)
        {
            return SystemInfo.deviceUniqueIdentifier;
        }

        string mac = string.Empty;

        //获取本机的MAC地址
        NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
        // An adapter described as "en0" is taken at once. Otherwise the first adapter with a
        // non-empty address wins, even if an "en0" adapter comes later. If no adapter has an
        // address, the result is empty.
        foreach (NetworkInterface adapter in adapters)
        {
            if (adapter.Description == "en0")
            {
                // PhysicalAddress.ToString gives the hex digits with no separators.
                mac = adapter.GetPhysicalAddress().ToString();
                break;
            }
            else 
            {
                mac = adapter.GetPhysicalAddress().ToString();
                if (mac != string.Empty)
                {
                    break;
                }

                mac = string.Empty;
                continue;
                
            }

        }

        return mac;
    }


}
