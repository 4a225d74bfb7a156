/*
 * Binds one answer option to its panel: SetOption stores the panel, label text and correctness,
 * and choosing the option reports its FourOptions slot and correctness to MakeChoice.
 */
using UnityEngine;

/// <summary>
/// 控制单一问题单一选项的状态
/// </summary>
public class PreWarQuesOptionsLogic : MonoBehaviour
{
    public UILabel OptionTxt;
    public FourOptions ThisOption;
    public bool thisOptionIsRight;
    PreWarAnswerPanelLogic manager;

    public void SetOption( PreWarAnswerPanelLogic _manager, string _txt, bool _isRight )
    {
        manager = _manager;
        OptionTxt.SetText( _txt );
        thisOptionIsRight = _isRight;
    }

    public void Invoke_ChoiceOption()
    {
        manager.MakeChoice( ThisOption, thisOptionIsRight );
    }
}
