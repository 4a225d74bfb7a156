using System.Collections.Generic;

/// <summary>
/// One question of the bank: the text, its options and the index of the right one.
/// </summary>
public class Question
{
    public class OptionInfo : List<string>
    {
        public int GetCount()
        {
            return Count;
        }
    }

    public Question(string _content, int _answerIndex, OptionInfo _options)
    {
        QContent = _content;
        QAnswerIndex = _answerIndex;
        QOptionInfo = _options;
    }

    public string QContent { get; private set; }
    public int QAnswerIndex { get; private set; }
    public OptionInfo QOptionInfo { get; private set; }
}
