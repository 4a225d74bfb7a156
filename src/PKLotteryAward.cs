/*
 * Sets up one award slot on a lottery wheel: it picks the icon and count text from the award's
 * content string, then places itself on a circle around a center transform at the award's angle.
 * When disabled it hands itself back to its view through Recycle.
 */
using UnityEngine;

public class PKLotteryAward : MonoBehaviour
{
    [SerializeField]
    private UISprite awardIcon;

    [SerializeField]
    private UILabel awardCountTxt;

    [SerializeField]
    private UILabel descTxt;

    protected PKLotteryView curView;
    protected WheelAward item;

    public virtual void Init(PKLotteryView _view,
                             Transform _center, float _radius, float _countRadius, 
                             WheelAward _item,
                             Color _outLineolor, Vector3 _localRot)
    {
        curView = _view;
        item = _item;
        awardCountTxt.effectColor = _outLineolor;

        if (item.IsEntity)
        {
            descTxt.transform.parent.gameObject.SetActive(true);
            descTxt.SetText(item.AwardCount);

            // AwardContent is a ';'-separated list of 'type:count' pairs; for entity awards only
            // the first pair's type is used, as the icon, while the count label stays empty.
            string[] tmpAwardContentArr = item.AwardContent.Split(';');
            string[] tmpAwardArr = tmpAwardContentArr[0].Split(':');

            awardCountTxt.SetText(string.Empty);
            MailAwardIconTools.m_pIns.SetSprite(ref awardIcon, (ChipType)(int.Parse(tmpAwardArr[0])), ATTACHICON_TYPE.PK_SLOT);
        }
        else
        {
            descTxt.transform.parent.gameObject.SetActive(false);

            string[] tmpAwardContentArr = item.AwardContent.Split(';');

            // Several pairs show a box icon with "x1"; a single pair such as "5:3" shows chip type
            // 5 with "x3".
            if(tmpAwardContentArr.Length > 1)
            {
                MailAwardIconTools.m_pIns.ShowBoxIcon(ref awardIcon, ATTACHICON_TYPE.PK_SLOT);
                awardCountTxt.SetText("x1");
            }
            else
            {
                string[] tmpAwardArr = tmpAwardContentArr[0].Split(':');
                awardCountTxt.SetText("x" + tmpAwardArr[1]);
                MailAwardIconTools.m_pIns.SetSprite(ref awardIcon, (ChipType)(int.Parse(tmpAwardArr[0])), ATTACHICON_TYPE.PK_SLOT);
            }
        }

        gameObject.name = item.AwardID.ToString() + "_" + item.Angle4Pos.ToString();

        // Unit vector for the award's angle in radians: Radian 0 puts the slot at (_radius, 0, 0),
        // and the count label's local position points the opposite way, scaled by _countRadius.
        Vector3 tmpVec = new Vector3(Mathf.Cos(item.Radian), Mathf.Sin(item.Radian), 0);

        transform.parent = _center;
        transform.localScale = Vector3.one;
        transform.localPosition = tmpVec * _radius;

        awardCountTxt.transform.localPosition = -1 * tmpVec * _countRadius;
        awardCountTxt.transform.localRotation = Quaternion.Euler(_localRot);
    }

    void OnDisable()
    {
        curView.Recycle(this);
    }
}
