using UnityEngine;

namespace UIExtension
{
    /// <summary>
    /// One side of the PK result: the hero or rival, its score, and won, lost or drawn.
    /// </summary>
    public class ContrastItem : MonoBehaviour
    {
        public UISprite RoleIcon;
        public UILabel ScoreTxt;
        public GameObject WinObj;
        public GameObject LoseObj;
        public GameObject DrawObj;
        /// <summary> Marks the side whose death decided the match. </summary>
        public GameObject DeadObj;

        public void Init(bool _win, int _score, int _roleType, bool _draw, bool _deathDecided)
        {
            RoleIcon.spriteName = IconTool.GetRoleIconName(_roleType);
            ScoreTxt.SetText(_score);
            WinObj.SetActive(_win);
            LoseObj.SetActive(!_win);
            DrawObj.SetActive(_draw);
            DeadObj.SetActive(_deathDecided && !_win);
        }
    }
}
