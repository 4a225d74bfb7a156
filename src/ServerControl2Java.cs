/// <summary>
/// The other part of ServerControl: the channel-control request, sent when Java hands over the
/// channel's credentials and server URL.
/// </summary>
public partial class ServerControl
{
	private void CallBack2Java(string _idg, string _secretKey, string _url)
	{
		string _sign = ServerCommon.Md5Sum(_idg + channelID + _secretKey);
		StartCoroutine(RequestServer(_url + "?idg=" + _idg + "&channel_id=" + channelID + "&sign=" + _sign));
	}
}
