using System.Collections.Generic;

/// <summary>
/// The prizes of the wheel played with one kind of ticket, in the order of the server's wheel
/// indexes.
/// </summary>
public class Wheel
{
    public Wheel(TICKET_TYPE _ticketType, IList<WheelAward> _awardLst)
    {
        CurTicketType = _ticketType;
        AwardLst = _awardLst;
    }

    public TICKET_TYPE CurTicketType { get; private set; }

    public IList<WheelAward> AwardLst { get; private set; }

    public WheelAward GetAwardByIndex(int _index)
    {
        return AwardLst[_index];
    }
}
