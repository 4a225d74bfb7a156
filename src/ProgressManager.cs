using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The HUD bars of the item effects that are running: one bar per effect, cloned from a template
/// and stacked, its fill showing the part left.
/// </summary>
public class ProgressManager : MonoBehaviour
{
    public static ProgressManager m_pIns = null;

    [SerializeField]
    private UISprite barPrefab;
    [SerializeField]
    private Vector3 barOffset = new Vector3(0f, -40f, 0f);

    private IList<ProgressCntrol> progressLst = new List<ProgressCntrol>();
    private IList<UISprite> barLst = new List<UISprite>();

    void Awake()
    {
        m_pIns = this;
        barPrefab.gameObject.SetActive(false);
    }

    public void Regist(ProgressCntrol _progress)
    {
        progressLst.Add(_progress);
        if (barLst.Count < progressLst.Count)
        {
            UISprite _bar = (UISprite)Instantiate(barPrefab);
            _bar.transform.parent = barPrefab.transform.parent;
            _bar.transform.localScale = barPrefab.transform.localScale;
            barLst.Add(_bar);
        }
        refreshBars();
    }

    public void UnRegist(ProgressCntrol _progress)
    {
        progressLst.Remove(_progress);
        refreshBars();
    }

    /// <summary>
    /// Ends every running effect and hides its bar, when a run is left.
    /// </summary>
    public void Reset()
    {
        while (progressLst.Count > 0)
        {
            progressLst[0].Finish();
        }
    }

    void Update()
    {
        refreshBars();
    }

    private void refreshBars()
    {
        for (int i = 0; i < barLst.Count; i++)
        {
            bool _show = i < progressLst.Count;
            barLst[i].gameObject.SetActive(_show);
            if (_show)
            {
                barLst[i].transform.localPosition = barPrefab.transform.localPosition + barOffset * i;
                barLst[i].fillAmount = progressLst[i].LeftRate;
            }
        }
    }
}
