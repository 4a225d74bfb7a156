using System;
using UnityEngine;

/// <summary>
/// The game server's requests: one HTTP GET per call, run as a coroutine on the scene's
/// ActivityControl. Each answers through the callbacks it is given; a success reply is
/// "prefix|json" (gift codes: "type:count;..."), a failure the error text or an "Error..." reply.
/// </summary>
public class ServerLogic
{
    private const string URL = "http://api.example/1.6/";

    #region Mail
    public void GetMailLst(string _uid, Action<string> _onSuccess, Action<string> _onFail)
    {
        request("get_mail_list.php?uid=" + _uid, _onSuccess, _onFail);
    }

    /// <summary>
    /// The server hands the attachment over once, as "type:count;...", and clears it.
    /// </summary>
    public void GetMailAttachment(string _uid, int _mailID, Action<string> _onSuccess, Action<string> _onFail)
    {
        request("get_mail_attachment.php?uid=" + _uid + "&mail_id=" + _mailID, _onSuccess, _onFail);
    }

    /// <summary>
    /// _mailIDs: the mail IDs joined by ','.
    /// </summary>
    public void DeleteMail(string _uid, string _mailIDs, Action<string> _onSuccess, Action<string> _onFail)
    {
        request("delete_mail.php?uid=" + _uid + "&mail_ids=" + _mailIDs, _onSuccess, _onFail);
    }
    #endregion

    #region Rank
    public void GetRankSeasonInfo(string _uid, Action<string> _onSuccess, Action<string> _onFail)
    {
        request("get_rank_season.php?uid=" + _uid, _onSuccess, _onFail);
    }

    /// <summary>
    /// After a grand-prix run the run's score goes with the request, so the list comes back with it.
    /// </summary>
    public void GetRankLstInfo(string _uid, Action<string> _onSuccess, Action<string> _onFail)
    {
        request("get_rank_list.php?uid=" + _uid + Singleton<PrixLogic>.Instance.GetScoreParam(_uid), _onSuccess, _onFail);
    }
    #endregion

    #region PK
    public void GetPKInfo(Action<string> _onSuccess, Action<string> _onFail)
    {
        request("get_pk_info.php", _onSuccess, _onFail);
    }

    public void PKLottery(string _uid, TICKET_TYPE _ticketType, int _seasonID, Action<string> _onSuccess, Action<string> _onFail)
    {
        request("pk_lottery.php?uid=" + _uid + "&ticket=" + (int)_ticketType + "&season=" + _seasonID, _onSuccess, _onFail);
    }
    #endregion

    public void GetActivityCenterInfo(Action<string> _onSuccess, Action<string> _onFail)
    {
        request("get_activity_center.php", _onSuccess, _onFail);
    }

    /// <summary>
    /// A gift code is good once a device; the reply is its award "type:count;...".
    /// </summary>
    public void GetGift(string _deviceID, string _cdKey, Action<string> _onSuccess, Action<string> _onFail)
    {
        request("get_gift.php?device=" + _deviceID.UrlEncode() + "&cdk=" + _cdKey.UrlEncode(), _onSuccess, _onFail);
    }

    public void Regist(string _name, string _icon, Action<string> _onSuccess, Action<string> _onFail)
    {
        request("regist.php?name=" + _name.UrlEncode() + "&icon=" + _icon.UrlEncode(), _onSuccess, _onFail);
    }

    private void request(string _path, Action<string> _onSuccess, Action<string> _onFail)
    {
        ActivityControl.m_pIns.RequestServer(URL + _path, _onSuccess, _onFail);
    }
}
