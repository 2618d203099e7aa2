using System.Net.NetworkInformation;
using System.Text;

/// <summary>
/// 网络连接信息: tells which network connections the machine has, as the system reports them.
/// </summary>
public class ConnectManager
{
	/// <summary>
	/// The machine's working network connections, each as "type name", separated by ", ";
	/// the loopback does not count. An empty string means no network connection.
	/// </summary>
	public string GetCurrNetworkInfo()
	{
		if (!NetworkInterface.GetIsNetworkAvailable())
		{
			return string.Empty;
		}

		StringBuilder builder = new StringBuilder();
		NetworkInterface[] interfaces;
		try
		{
			interfaces = NetworkInterface.GetAllNetworkInterfaces();
		}
		catch (NetworkInformationException)
		{
			return string.Empty;
		}

		foreach (NetworkInterface current in interfaces)
		{
			if (current.OperationalStatus != OperationalStatus.Up
				|| current.NetworkInterfaceType == NetworkInterfaceType.Loopback)
			{
				continue;
			}

			if (builder.Length > 0)
			{
				builder.Append(", ");
			}
			builder.Append(current.NetworkInterfaceType.ToString());
			builder.Append(" ");
			builder.Append(current.Name);
		}
		return builder.ToString();
	}
}
