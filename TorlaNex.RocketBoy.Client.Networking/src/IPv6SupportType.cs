/*
 * Which IP families reached the network, as reported by IPv6Detection.
 */
using TorlaNex.RocketBoy.Contracts;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Net.Mail;

namespace TorlaNex.RocketBoy.Client.Networking
{
	public enum IPv6SupportType
	{
		None,
		IPv4,
		IPv6,
		IPv4and6
	}
}
