// Part of the start (stubs/UnityPlayer): the layouts of the QinZi challenge, its slot lottery, the
// end-of-run lottery and the quiz panels (the arrays their scripts index, with the sizes they have).
using UnityEngine;

public static partial class Prefabs
{
    static partial void RegisterQinZi()
    {
        // One object a QinZiState (rules, goal, result).
        QinZiSetup("QinZiPanel", panel => panel.GetComponent<QinZiPanelLogic>().QinZiTreeStateObj = QinZiChildren(panel, "State", 3));

        // Two rows, the first side's and the second's; pictures and name pictures: 0 lose/child, 1 win/parent.
        QinZiSetup("QinZiResultPanel", panel =>
        {
            QinZiResultPanelLogic result = panel.GetComponent<QinZiResultPanelLogic>();
            result.GameGoalContext = QinZiComponents<UILabel>(panel, "GameGoalContext", 2);
            result.ResultName = QinZiComponents<UILabel>(panel, "ResultName", 2);
            result.FormerPicObj = QinZiChildren(panel, "FormerPic", 2);
            result.LatterPicObj = QinZiChildren(panel, "LatterPic", 2);
            result.FormerNamePic = QinZiChildren(panel, "FormerNamePic", 2);
            result.LatterNamePic = QinZiChildren(panel, "LatterNamePic", 2);
            result.WinAnim = QinZiComponents<Animation>(panel, "WinAnim", 2);
            result.TimeShort = QinZiChildren(panel, "TimeShort", 2);
            result.ScoreAnim = QinZiComponents<Animation>(panel, "ScoreAnim", 2);
            result.FailLine = QinZiChildren(panel, "FailLine", 2, typeof(Animation));
            result.GoalIcon = QinZiComponents<UISprite>(panel, "GoalIcon", 2);
            // The copy of a hero's menu model shown when both sides ran with the same hero.
            result.RoleModelCopy = QinZiChildren(panel, "RoleModelCopy", Scenes.HeroCount, typeof(Animation), typeof(CharacterPanelRolePossAnim), typeof(ExpressionLogic));
            foreach (GameObject model in result.RoleModelCopy)
            {
                model.GetComponent<CharacterPanelRolePossAnim>().m_Animation = model.GetComponent<Animation>();
                model.GetComponent<CharacterPanelRolePossAnim>().ExpressionLogicObj = model.GetComponent<ExpressionLogic>();
                model.SetActive(false);
            }
        });

        // Three reels each.
        QinZiSetup("QZLotteryPanel", panel => panel.GetComponent<QZSlotManager>().Slots = QinZiComponents<UI_Slot>(panel, "Slot", 3));
        QinZiSetup("LotteryPanel", panel => panel.GetComponent<UI_SlotMachine>().Slots = QinZiComponents<UI_Slot>(panel, "Slot", 3));

        // One object a QuestionState; options A to D with their right and wrong marks.
        QinZiSetup("QuestionPanel", panel =>
        {
            QuestionPanelLogic question = panel.GetComponent<QuestionPanelLogic>();
            question.QuestionStateObj = QinZiChildren(panel, "State", 3);
            question.OptionTxt = QinZiComponents<UILabel>(panel, "Option", 4);
            question.RightObj = QinZiMarks(panel, "Right", 4);
            question.WrongObj = QinZiMarks(panel, "Wrong", 4);
        });

        // The pre-run and revive quiz: four option buttons A to D, and their right and wrong marks.
        QinZiSetup("PreAnswerPanel", panel =>
        {
            PreWarAnswerPanelLogic answer = panel.GetComponent<PreWarAnswerPanelLogic>();
            answer.PreWarQuesOptions = QinZiComponents<PreWarQuesOptionsLogic>(panel, "Option", 4, typeof(UISprite), typeof(NGUIButton));
            for (int i = 0; i < 4; i++)
                answer.PreWarQuesOptions[i].ThisOption = (FourOptions)(i + 1);
            answer.FourRight = QinZiMarks(panel, "Right", 4);
            answer.FourWrong = QinZiMarks(panel, "Wrong", 4);
        });
    }

    /// <summary>Adds a layout step to a panel's setup, after those that other parts registered.</summary>
    static void QinZiSetup(string name, System.Action<GameObject> setup)
    {
        System.Action<GameObject> before;
        PanelSetups.TryGetValue(name, out before);
        PanelSetups[name] = before + setup;
    }

    static GameObject[] QinZiChildren(GameObject parent, string name, int count, params System.Type[] components)
    {
        GameObject[] children = new GameObject[count];
        for (int i = 0; i < count; i++)
            children[i] = Scenes.Child(parent, name + i, components);
        return children;
    }

    /// <summary>Marks that the scripts switch on when they are due (right and wrong answers).</summary>
    static GameObject[] QinZiMarks(GameObject parent, string name, int count)
    {
        GameObject[] marks = QinZiChildren(parent, name, count);
        foreach (GameObject mark in marks)
            mark.SetActive(false);
        return marks;
    }

    static T[] QinZiComponents<T>(GameObject parent, string name, int count, params System.Type[] components) where T : Component
    {
        T[] found = new T[count];
        for (int i = 0; i < count; i++)
            found[i] = Scenes.Child(parent, name + i, components).AddComponent<T>();
        return found;
    }
}
