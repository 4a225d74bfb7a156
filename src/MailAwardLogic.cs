/*
 * Lays out a mail's attachments as evenly spaced items between two markers under animRoot. Items
 * are reused from a pool that MailAwardItem refills from its OnDisable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MailAwardLogic : MonoBehaviour
{
    [SerializeField]
    private Transform leftTrans;
    [SerializeField]
    private Transform rightTrans;
    [SerializeField]
    private MailAwardItem mailAwardItemPrefab;

    [SerializeField]
    private Transform animRoot;

    //对于每封邮件，APP只会display一次，剩下的都从缓存池取
    private IList<MailAwardItem> cacheLst = new List<MailAwardItem>();

    private void OnDisable()
    {
        // Deactivating animRoot disables the active items under it, so each item's OnDisable
        // returns it to the pool.
        animRoot.gameObject.SetActive(false);
    }

    public void Bind(Mail _mailInfo)
    {
        //从左到右均匀分布，那么平均距离是总的长度除以X + 1
        Vector3 span = (rightTrans.localPosition - leftTrans.localPosition) / (_mailInfo.AttachmentMap.Count + 1);
        int x = 0;
        foreach (var kv in _mailInfo.AttachmentMap)
        {
            x++;
            MailAwardItem item = null;
            // Takes items from the front of the pool; a new item is created under animRoot only
            // when the pool is empty.
            if (cacheLst.Count > 0)
            {
                item = cacheLst[0];
                cacheLst.RemoveAt(0);
                item.gameObject.SetActive(true);
            }
            else
            {
                item = Instantiate(mailAwardItemPrefab) as MailAwardItem;
                item.transform.parent = animRoot;
                item.transform.localScale = Vector3.one;
            }

            item.transform.localPosition = leftTrans.localPosition + span * x;
            //附件初始化
            item.Init(this, kv);
        }

        // Pooled items left unused by this mail stay hidden.
        foreach (var cached in cacheLst)
        {
            cached.gameObject.SetActive(false);
        }

        animRoot.gameObject.SetActive(true);
    }

    //理论上，这些个动画逻辑都不应该写在Unity上面，这些逻辑素质是非常固定的，但是由于没办法拉动画，就只能写成这样了
    public void Recycle(MailAwardItem _item)
    {
        // The item is added before it is deactivated, so the OnDisable triggered by
        // SetActive(false) finds it already pooled and stops.
        if (!cacheLst.Contains(_item))
        {
            //添加到缓存池中
            cacheLst.Add(_item);
            _item.gameObject.SetActive(false);
        }
    }

    public void Invoke_Close()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        MailPanel.m_pIns.Close();
    }
}
