/*
 * The manager's constructor builds a QuestionConfig, which parses each Question element of the XML
 * asset into its bank list and then unloads the asset. Callers such as QuestionLogic draw
 * questions from that bank through RandomQuestions.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The question bank, read from XML/Questions: Questions/Question@Content,Answer,Options, the
/// options joined by ';' and Answer the index of the right one.
/// </summary>
public class QuestionManager
{
    public class QuestionConfig
    {
        private IList<Question> questionLst = new List<Question>();

        public QuestionConfig()
        {
            TextAsset textAsset = (TextAsset)Resources.Load("XML/Questions");
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(textAsset.text);

            XmlNodeList questionNodeList = xml.SelectNodes("Questions/Question");
            for (int i = 0; i < questionNodeList.Count; i++)
            {
                XmlElement questionElement = (XmlElement)questionNodeList[i];
                Question.OptionInfo _options = new Question.OptionInfo();
                // A trailing ';' adds an empty option. For example, "A;B;C" gives three options,
                // indexed 0 to 2, which is the range Answer refers to.
                _options.AddRange(questionElement.GetAttributeValue("Options").Split(';'));
                questionLst.Add(new Question(questionElement.GetAttributeValue("Content"),
                    int.Parse(questionElement.GetAttributeValue("Answer")), _options));
            }
            // Each Question keeps its own strings, so the text asset is no longer needed after
            // parsing.
            Resources.UnloadAsset(textAsset);
        }

        /// <summary>
        /// _groupCount groups of _countPerGroup different questions each, drawn at random (a
        /// group holds the whole bank when it is smaller).
        /// </summary>
        public IList<IList<Question>> RandomQuestions(int _groupCount, int _countPerGroup)
        {
            IList<IList<Question>> _groupLst = new List<IList<Question>>();
            for (int g = 0; g < _groupCount; g++)
            {
                // Each group gets a fresh copy of the bank, so a question never repeats within a
                // group but may appear in several groups.
                List<Question> _poolLst = new List<Question>(questionLst);
                IList<Question> _group = new List<Question>();
                while (_group.Count < _countPerGroup && _poolLst.Count > 0)
                {
                    int _index = Random.Range(0, _poolLst.Count);
                    _group.Add(_poolLst[_index]);
                    // Removing the drawn question from the pool is what keeps each group free of
                    // duplicates.
                    _poolLst.RemoveAt(_index);
                }
                _groupLst.Add(_group);
            }
            return _groupLst;
        }
    }

    public static QuestionManager m_pIns { get { return Singleton<QuestionManager>.Instance; } }

    public QuestionManager()
    {
        Config = new QuestionConfig();
    }

    public QuestionConfig Config { get; private set; }
}
