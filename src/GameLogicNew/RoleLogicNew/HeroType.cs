namespace GameLogicNew.RoleLogicNew
{
    /// <summary>
    /// Hero ids. They start at 1, so hero t uses index t-1 in every per-hero list (models, weapons,
    /// sound prefixes).
    /// </summary>
    public class HeroType
    {
        public const int BHSon = 1;         //大头儿子
        public const int BHFather = 2;      //小头爸爸
        public const int BHMother = 3;      //围裙妈妈
        public const int Sugar = 4;         //棉花糖
        public const int XiaoMing = 5;      //小明
        public const int MeiXian = 6;       //美仙老师
        public const int IronFaceMan = 7;   //铁面侠
        public const int Panada = 8;        //熊猫嘟嘟

        /// <summary>
        /// The names the XML tables use for the heroes, in id order.
        /// </summary>
        private static readonly string[] typeNameArr =
        {
            "BHSon", "BHFather", "BHMother", "Sugar", "XiaoMing", "MeiXian", "IronFaceMan", "Panada"
        };

        /// <summary>
        /// The hero's table name, or an empty string for an id that is not a hero.
        /// </summary>
        public static string GetNameByType(int _heroType)
        {
            if (_heroType < BHSon || _heroType > typeNameArr.Length)
            {
                return string.Empty;
            }
            return typeNameArr[_heroType - 1];
        }

        /// <summary>
        /// The id of a table name such as "BHFather"; an unknown name throws, which aborts the
        /// table that holds it.
        /// </summary>
        public static int GetTypeByName(string _heroName)
        {
            int _index = System.Array.IndexOf(typeNameArr, _heroName);
            if (_index < 0)
            {
                throw new System.ArgumentException("Unknown hero name: " + _heroName);
            }
            return _index + 1;
        }
    }
}
