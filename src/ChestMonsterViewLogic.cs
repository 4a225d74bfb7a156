/*
 * Shows a health bar over a chest monster: ShowHP fills and scales it, or hides it at zero,
 * SetHPPos moves it over a world point, and Start hides it first. Awake stores the component in
 * the static m_pIns, so the last instance awakened is the one callers reach.
 */
using UnityEngine;


public class ChestMonsterViewLogic : MonoBehaviour {

    public UISprite HPSprite;
    private bool period1Flag = false;


    public static ChestMonsterViewLogic m_pIns = null;
    void Awake()
    {
        m_pIns = this;
    }
	void Start ()
	{
	    reset();
	}

    private void reset()
    {
        init();
        ResetPeriod1Flag();
    }

    //重置标志位
    public void ResetPeriod1Flag()
    {
        period1Flag = false;
    }

    private void init()
    {
        HideHP();
    }

    public void HideHP()
    {
        // Toggling the sprite's parent shows or hides the whole bar group, not just the fill.
        HPSprite.transform.parent.gameObject.SetActive(false);
    }

    public void SetHPPos(Vector3 _pos)
    {
        //与主Camera相对的屏幕点，translate this point to the current camera viewspace
        Vector3 tmp = Camera.main.WorldToScreenPoint(_pos);
        tmp.z = 0;
        Vector3 pos = UICamera.currentCamera.ScreenToWorldPoint(tmp);
        
        HPSprite.transform.parent.position = pos;
    }

    public void ShowHP(float _value, float _scale)
    {
        if (_value != 0)
        {
            HPSprite.transform.parent.gameObject.SetActive(true);
            HPSprite.SetValue(_value);
            // Scale is capped at 2.5, so a requested 3 is drawn at 2.5 while 1.8 passes through
            // unchanged.
            if (_scale >= 2.5f)
            {
                _scale = 2.5f;
            }
            HPSprite.transform.parent.localScale = new Vector3(_scale, _scale, _scale);
        }
        else
        {
            HideHP();
        }
    }
}
