// Part of the start (stubs/UnityPlayer): the layouts of the QinZi challenge, its slot lottery, the
// end-of-run lottery and the quiz panels (the arrays their scripts index, with the sizes they have).
using UnityEngine;

public static partial class Prefabs
{
    static partial void RegisterQinZi()
    {
        // One object a QinZiState (rules, goal, result).
        AddSetup("QinZiPanel", panel => panel.GetComponent<QinZiPanelLogic>().QinZiTreeStateObj = Children(panel, "State", 3));

        // Two rows, the first side's and the second's; pictures and name pictures: 0 lose/child, 1 win/parent.
        AddSetup("QinZiResultPanel", panel =>
        {
            QinZiResultPanelLogic result = panel.GetComponent<QinZiResultPanelLogic>();
            result.GameGoalContext = Components<UILabel>(panel, "GameGoalContext", 2);
            result.ResultName = Components<UILabel>(panel, "ResultName", 2);
            result.FormerPicObj = Children(panel, "FormerPic", 2);
            result.LatterPicObj = Children(panel, "LatterPic", 2);
            result.FormerNamePic = Children(panel, "FormerNamePic", 2);
            result.LatterNamePic = Children(panel, "LatterNamePic", 2);
            result.WinAnim = Components<Animation>(panel, "WinAnim", 2);
            result.TimeShort = Children(panel, "TimeShort", 2);
            result.ScoreAnim = Components<Animation>(panel, "ScoreAnim", 2);
            result.FailLine = Children(panel, "FailLine", 2, typeof(Animation));
            result.GoalIcon = Components<UISprite>(panel, "GoalIcon", 2);
            // The copy of a hero's menu model shown when both sides ran with the same hero.
            result.RoleModelCopy = Children(panel, "RoleModelCopy", Scenes.HeroCount, typeof(Animation));
            foreach (GameObject model in result.RoleModelCopy)
                Scenes.MenuModel(model).SetActive(false);
        });

        // Three reels each.
        AddSetup("QZLotteryPanel", panel => panel.GetComponent<QZSlotManager>().Slots = Components<UI_Slot>(panel, "Slot", 3));
        AddSetup("LotteryPanel", panel => panel.GetComponent<UI_SlotMachine>().Slots = Components<UI_Slot>(panel, "Slot", 3));

        // One object a QuestionState; options A to D with their right and wrong marks.
        AddSetup("QuestionPanel", panel =>
        {
            QuestionPanelLogic question = panel.GetComponent<QuestionPanelLogic>();
            question.QuestionStateObj = Children(panel, "State", 3);
            question.OptionTxt = Components<UILabel>(panel, "Option", 4);
            question.RightObj = QinZiMarks(panel, "Right", 4);
            question.WrongObj = QinZiMarks(panel, "Wrong", 4);
        });

        // The pre-run and revive quiz: four option buttons A to D, and their right and wrong marks.
        // Its window starts hidden until a quiz opens it: the back key closes it while it shows.
        AddSetup("PreAnswerPanel", panel =>
        {
            PreWarAnswerPanelLogic answer = panel.GetComponent<PreWarAnswerPanelLogic>();
            answer.PreWarQuesOptions = Components<PreWarQuesOptionsLogic>(panel, "Option", 4, typeof(UISprite), typeof(UIButton));
            for (int i = 0; i < 4; i++)
                answer.PreWarQuesOptions[i].ThisOption = (FourOptions)(i + 1);
            answer.FourRight = QinZiMarks(panel, "Right", 4);
            answer.FourWrong = QinZiMarks(panel, "Wrong", 4);
            answer.PreWarAnsPanel = Scenes.Child(panel, "PreWarAnsPanel");
            answer.PreWarAnsPanel.SetActive(false);
        });
    }

    /// <summary>Marks that the scripts switch on when they are due (right and wrong answers).</summary>
    static GameObject[] QinZiMarks(GameObject parent, string name, int count)
    {
        GameObject[] marks = Children(parent, name, count);
        foreach (GameObject mark in marks)
            mark.SetActive(false);
        return marks;
    }
}
