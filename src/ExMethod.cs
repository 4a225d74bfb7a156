/*
 * Static extension helpers shared across the game: string-to-number conversion used by
 * CSVTools.ParseData, currency checks and spending on a balance dictionary, reversible int
 * masking, and DES string encryption keyed from the device identifier. Also included are NGUI
 * sprite and label setters, dictionary lookups and Vector3 component setters. The key fields are
 * computed once from SystemInfo.deviceUniqueIdentifier, before their first use, so values masked
 * or encrypted with the default keys depend on that identifier. When a shortfall is found, the
 * popup-showing currency checks read the MainPanelLogic singleton and call PopPackageLogic; the
 * array form also reads GameRunningData.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using LitJson;

public static class ExMethod
{
    /// <summary>
    /// Base64 text of the device identifier; the DES key and IV below are cut from it.
    /// </summary>
    public static readonly string KeyStr = SystemInfo.deviceUniqueIdentifier.Base64Encode();
    /// <summary>
    /// DES key of 8 bytes: the first 8 characters of KeyStr, padded with "12345678" when KeyStr is
    /// shorter. Base64 text is ASCII, so 8 characters give exactly 8 bytes.
    /// </summary>
    public static readonly byte[] KeyChars1 = Encoding.UTF8.GetBytes((KeyStr + "12345678").Substring(0, 8));
    /// <summary>
    /// DES IV of 8 bytes: the last 8 characters of "12345678" + KeyStr, so it comes from the end of
    /// the identifier's Base64 text rather than the start.
    /// </summary>
    public static readonly byte[] KeyChars2 = Encoding.UTF8.GetBytes(("12345678" + KeyStr).Substring(("12345678" + KeyStr).Length - 8, 8));


    /// <summary>
    /// KeyInt and IntKey start with the same value. KeyInt is readonly, while IntKey can be
    /// reassigned, after which IntEncry/IntDecry no longer match Encrypt/Decrypt.
    /// </summary>
    public static readonly int KeyInt = Math.Abs(SystemInfo.deviceUniqueIdentifier.GetHashCode());
    public static int IntKey = Math.Abs(SystemInfo.deviceUniqueIdentifier.GetHashCode());


    /// <summary>
    /// 将首字母转换为大写
    /// </summary>
    /// <param name="_str"></param>
    /// <returns></returns>
    public static string FirstToUpper(this string _str)
    {
        // Only ASCII a to z is raised, since subtracting 32 gives the upper-case code: "index"
        // becomes "Index". An empty string throws IndexOutOfRangeException at _str[0].
        return ((_str[0] >= 'a' && _str[0] <= 'z') ? (char)(_str[0] - 32) + _str.Substring(1) : _str);
    }
    /// <summary>
    /// 将string类型的object转换为int类型的数据  如果不能正确的 返回0
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    public static int ToInt32(this string val)
    {
        if (String.IsNullOrEmpty(val))
        {
            return 0;
        }

        int rVal;
        // TryParse uses the current culture and leaves rVal at 0 on failure, so "abc" and "" both
        // give 0.
        Int32.TryParse(val, out rVal);

        return rVal;
    }

    /// <summary>
    /// string类型强制转换为float类型
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    public static float ToSingle(this string val)
    {
        if (String.IsNullOrEmpty(val))
        {
            return 0f;
        }

        float rVal;
        // InvariantCulture makes "1.5" parse the same under any device locale; text that fails to
        // parse gives 0f.
        Single.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out rVal);

        return rVal;
    }

    /// <summary>
    /// string类型强制转换为bool类型
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    public static bool ToBool(this string val)
    {
        // 如果用户没有设置 则返回false;
        if (String.IsNullOrEmpty(val))
        {
            return false;
        }

        bool rVal;
        // Boolean.TryParse accepts only "true" or "false" ignoring case and surrounding
        // whitespace, so "1" or "yes" yields false.
        Boolean.TryParse(val, out rVal);

        return rVal;
    }



    public static void SetViewArea(this Camera camera, float _near = 0f, float _far = 0f)
    {
        camera.nearClipPlane = _near;
        camera.farClipPlane = _far;
    }



    /// <summary>
    /// 获取最后 带 有Clone的GameObject          在unity中如果物体使用过mono.delayDestory(time),那么不会马上显示到hiarchy视图上，但是如果此时recreate一个对象的话，会将recreate的对象命名为    原物体名+(Clone)+原物体名，以此来区分。
    /// </summary>
    /// <param name="trans"></param>
    /// <returns></returns>
    public static Transform GetWholeTrans(this Transform trans)
    {
        // The walk starts at trans itself, so a transform already named ...(Clone) is returned as
        // is. Otherwise it climbs until it reaches an ancestor with a (Clone) suffix, or the
        // hierarchy root when there is none.
        Transform res = trans;

        while (res.parent != null)
        {
            if (res.gameObject.name.EndsWith("(Clone)"))
            {
                break;
            }
            res = res.parent;
        }
        return res;

    }



    #region array

    /// <summary>
    /// 获取某数组的元素根据具体的索引号  如果索引号 超出数组产出 则返回数组的0索引所对应的元素
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="arr"></param>
    /// <param name="_index"></param>
    /// <returns></returns>
    public static T GetArrValueByIndex<T>(this T[] arr, int _index = 0)
    {
        // Example: for a 3-element array, index 5 and index -1 both return arr[0]. An empty array
        // throws, because arr[0] does not exist.
        if (_index >= 0 && _index < arr.Length)
        {
            return arr[_index];
        }
        else
        {
            return arr[0];
        }
    }


    #endregion

    #region 集合

    /// <summary>
    /// 获取列表中指定元素的索引号
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="_lst"></param>
    /// <param name="_obj"></param>
    /// <returns></returns>
    public static int GetIndex<T>(this IList<T> _lst, T _obj)
    {
        // Returns the first position whose element Equals _obj, or -1 when the list does not
        // contain it.
        if (_lst.Contains(_obj))
        {
            for (int i = 0; i < _lst.Count; i++)
            {
                if (_lst[i].Equals(_obj))
                    return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// 变更贴图
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="tex"></param>
    public static void ChangeTex(this GameObject obj, Texture tex)
    {
        obj.renderer.material.mainTexture = tex;
    }

    #endregion


    #region currency

    public static bool IsCurrencyEnough(this IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> CurrencyInfoMap, CurrencyTypeValuePair[] _currencyInfoArr)
    {
        CurrencyTypeValuePair tempInfo = null;
        // Every CurrencyType requested must be a key of the map, or the indexer throws. Entries
        // are checked in array order, and the first shortfall ends the check, so later entries are
        // not examined.
        for (int i = 0; i < _currencyInfoArr.Length; i++)
        {
            tempInfo = _currencyInfoArr[i];
            if (CurrencyInfoMap[tempInfo.CurrencyType].CurrencyValue < tempInfo.CurrencyValue)
            {
                // When MainPanelLogic.m_pIns.buyItem is true, the shortfall is reported only
                // through the false result. Otherwise ShowNeedMoreCoinCandy is called with the
                // currency type and the missing amount.
                if (!MainPanelLogic.m_pIns.buyItem)
                {
                    // The missing amount is read from GameRunningData.m_pIns.CurrencyInfoMap, not
                    // from the map passed in. Example: need 50, hold 30, and 20 is passed on.
                    int needMoreNum = tempInfo.CurrencyValue - GameRunningData.m_pIns.CurrencyInfoMap[tempInfo.CurrencyType].CurrencyValue;
                    PopPackageLogic.m_pIns.ShowNeedMoreCoinCandy(tempInfo.CurrencyType, needMoreNum);
                }

                return false;
            }
        }

        return true;
    }

    public static bool IsCurrencyEnough(this IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> CurrencyInfoMap, CurrencyTypeValuePair _currencyInfoArr)
    {
        // Single-pair form of the check above with the same popup rule, except that here the
        // missing amount comes from the map passed in.
        if (CurrencyInfoMap[_currencyInfoArr.CurrencyType].CurrencyValue < _currencyInfoArr.CurrencyValue)
        {
            if (!MainPanelLogic.m_pIns.buyItem)
            {
                PopPackageLogic.m_pIns.ShowNeedMoreCoinCandy(_currencyInfoArr.CurrencyType, _currencyInfoArr.CurrencyValue - CurrencyInfoMap[_currencyInfoArr.CurrencyType].CurrencyValue);
            }

            return false;
        }

        return true;
    }



    /// <summary>
    /// Same test as IsCurrencyEnough, with no popup; the body matches IsCurrencyEnoughNoPop below.
    /// </summary>
    public static bool IsCurrencyEnoughForDT(this IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> CurrencyInfoMap, CurrencyTypeValuePair[] _currencyInfoArr)
    {
        CurrencyTypeValuePair tempInfo = null;
        for (int i = 0; i < _currencyInfoArr.Length; i++)
        {
            tempInfo = _currencyInfoArr[i];
            if (CurrencyInfoMap[tempInfo.CurrencyType].CurrencyValue < tempInfo.CurrencyValue)
            {
                return false;
            }
        }

        return true;
    }

    public static bool IsCurrencyEnoughNoPop(this IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> CurrencyInfoMap, CurrencyTypeValuePair[] _currencyInfoArr)
    {
        CurrencyTypeValuePair tempInfo = null;
        for (int i = 0; i < _currencyInfoArr.Length; i++)
        {
            tempInfo = _currencyInfoArr[i];
            if (CurrencyInfoMap[tempInfo.CurrencyType].CurrencyValue < tempInfo.CurrencyValue)
            {
                return false;
            }
        }

        return true;
    }

    public static bool IsCurrencyEnoughNoPop(this IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> CurrencyInfoMap, CurrencyTypeValuePair _currencyInfoArr)
    {
        if (CurrencyInfoMap[_currencyInfoArr.CurrencyType].CurrencyValue < _currencyInfoArr.CurrencyValue)
        {
            return false;
        }

        return true;
    }



    /// <summary>
    /// 使用玩家的货币
    /// </summary>
    /// <param name="CurrencyInfoMap"></param>
    /// <param name="_currencyInfoArr"></param>
    public static void UseCurrency(this IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> CurrencyInfoMap, CurrencyTypeValuePair[] _currencyInfoArr)
    {
        CurrencyTypeValuePair tempInfo = null;
        for (int i = 0; i < _currencyInfoArr.Length; i++)
        {
            tempInfo = _currencyInfoArr[i];
            // Each entry is spent without checking the balance first, so any sufficiency check has
            // to run before this call. What a too-large amount does is decided by
            // CurrencyTypeValuePair.UseCurrency.
            CurrencyInfoMap[tempInfo.CurrencyType].UseCurrency(tempInfo.CurrencyValue);
        }
    }

    public static void UseCurrency(this IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> CurrencyInfoMap, CurrencyTypeValuePair _currencyInfoArr)
    {
        CurrencyInfoMap[_currencyInfoArr.CurrencyType].UseCurrency(_currencyInfoArr.CurrencyValue);
    }
    #endregion 




    #region math

    /// <summary>
    /// 异或加密 int型加密法
    /// </summary>
    /// <param name="_srcInt"></param>
    /// <returns></returns>
    public static int Encrypt(this int _srcInt)
    {
        // Decrypt reverses this masking. With KeyInt 3 and input 5: 5 ^ 3 = 6 and ~6 = -7.
        // Decrypt(-7) then computes ~(-7) = 6, and 6 ^ 3 = 5.
        return ~(_srcInt ^ KeyInt);
    }


    /// <summary>
    /// 异或解密
    /// </summary>
    /// <param name="_srcInt"></param>
    /// <returns></returns>
    public static int Decrypt(this int _srcInt)
    {
        // The ~ operator binds tighter than ^, so this is (~x) ^ KeyInt, which undoes Encrypt's
        // ~(x ^ KeyInt).
        return ~_srcInt ^ KeyInt;
    }


    #endregion


    #region string

    /// <summary>
    /// string base64加密
    /// </summary>
    /// <param name="_srcStr"></param>
    /// <returns></returns>
    public static string Base64Encode(this string _srcStr)
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(_srcStr);
        return Convert.ToBase64String(bytes);
    }

    /// <summary>
    /// string Base64解密
    /// </summary>
    /// <param name="_srcStr"></param>
    /// <returns></returns>
    public static string Base64Decode(this string _srcStr)
    {
        // Throws FormatException when the input is not valid Base64; unlike the DES helpers,
        // nothing is caught here.
        byte[] bytes = Convert.FromBase64String(_srcStr);
        return System.Text.Encoding.UTF8.GetString(bytes);
    }

    /// <summary>
    /// url 地址进行转码  以保证url地址中没有 特殊字符  如   空格符
    /// </summary>
    /// <param name="_srcStr"></param>
    /// <returns></returns>
    public static string UrlEncode(this string _srcStr)
    {
        StringBuilder stringbuilder = new StringBuilder();
        byte[] bytes = Encoding.UTF8.GetBytes(_srcStr);

        for (int i = 0; i < bytes.Length; i++)
        {
            // Every byte is escaped, letters included, as % plus lower-case hex: "A" gives "%41",
            // and "é" (UTF-8 C3 A9) gives "%c3%a9".
            stringbuilder.Append("%" + Convert.ToString(bytes[i], 16));
        }
        return stringbuilder.ToString();
    }

    /// <summary>
    /// 加密秘钥
    /// </summary>
    /// <param name="encryptString"></param>
    /// <param name="encryptKey"></param>
    /// <returns></returns>
    public static string EncryptDES(this string encryptString, string encryptKey = "")
    {
        try
        {
            byte[] rgbKey;
            // Keys of 8 or more characters are cut to their first 8. Shorter keys, including the
            // default "", fall back to the device-derived KeyChars1. The IV is always KeyChars2.
            if (encryptKey.Length < 8)
                rgbKey = KeyChars1;
            else
                rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
            byte[] rgbIV = KeyChars2;
            byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
            // DESCryptoServiceProvider defaults to CBC mode with PKCS7 padding, so the ciphertext
            // is a multiple of 8 bytes before Base64 encoding.
            DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            cStream.FlushFinalBlock();

            string strOut = Convert.ToBase64String(mStream.ToArray());
            return strOut;
        }
        catch
        {
            // Any exception, such as a null key, returns the input unchanged, so the result may be
            // plaintext rather than ciphertext.
            return encryptString;
        }
    }

    /// <summary>
    /// 加密函数 解密秘钥
    /// </summary>
    /// <param name="decryptString"></param>
    /// <param name="decryptKey"></param>
    /// <returns></returns>
    public static string DecryptDES(this string decryptString, string decryptKey = "")
    {
        try
        {
            byte[] rgbKey;
            if (decryptKey.Length < 8)
                rgbKey = KeyChars1;
            else
                rgbKey = Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));
            byte[] rgbIV = KeyChars2;
            // Decryption must use the same key rule and IV as EncryptDES. Input that is not Base64
            // throws, and a wrong key usually fails the padding check; either way, the catch below
            // returns the input string as is.
            byte[] inputByteArray = Convert.FromBase64String(decryptString);
            DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            cStream.FlushFinalBlock();

            String strOut = Encoding.UTF8.GetString(mStream.ToArray());
            return strOut;
        }
        catch
        {
            return decryptString;
        }
    }
    #endregion


    #region unity


    #region ngui

    #region sprite

    public static void SetSpriteDynamicMax(this UISprite _sprite, UIAtlas _atlas, string _spriteName, int _maxWidth, int _maxHeight)
    {
        // The sprite first takes its atlas pixel size. A negative _maxWidth then skips all
        // clamping, the height check included.
        SetSpriteDynamic(_sprite, _atlas, _spriteName);

        if (_maxWidth < 0)
            return;

        if (_sprite.width > _maxWidth)
        {
            // Setting keepAspectRatio before the size lets NGUI scale the other side along with
            // it. A 200x100 sprite with a max of 100 becomes 100x50, and the height check below
            // then passes.
            _sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;

            _sprite.width = _maxWidth;
        }
        if (_sprite.height > _maxHeight)
        {
            _sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;

            _sprite.height = _maxHeight;
        }
    }


    public static void SetSpriteDynamicMax(this UISprite _sprite, UIAtlas _atlas, string _spriteName, int _maxWidth)
    {
        SetSpriteDynamicMax(_sprite, _atlas, _spriteName, _maxWidth, _maxWidth);
    }



    public static void SetSpriteDynamicMin(this UISprite _sprite, UIAtlas _atlas, string _spriteName, int _minWidth, int _minHeight)
    {
        SetSpriteDynamic(_sprite, _atlas, _spriteName);

        if (_minWidth < 0)
            return;

        // Same clamping as SetSpriteDynamicMax, but height is checked first. When both sides are
        // over, the width step runs last and its aspect adjustment decides the final size.
        if (_sprite.height > _minHeight)
        {
            _sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;

            _sprite.height = _minHeight;
        }
        if (_sprite.width > _minWidth)
        {
            _sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;

            _sprite.width = _minWidth;
        }
    }


    public static void SetSpriteDynamicMin(this UISprite _sprite, UIAtlas _atlas, string _spriteName, int _minWidth)
    {
        SetSpriteDynamicMin(_sprite, _atlas, _spriteName, _minWidth, _minWidth);
    }


    public static void SetSpriteDynamic(this UISprite _sprite, UIAtlas _atlas, string _spriteName)
    {
        if (null != _atlas)
        {
            // A null atlas keeps the sprite's current atlas, so only the sprite name changes.
            _sprite.atlas = _atlas;
        }
        _sprite.spriteName = _spriteName;

        // Free aspect must be set before MakePixelPerfect so that width and height can both take
        // the sprite's pixel size. The clamping callers set the aspect source again afterwards.
        _sprite.keepAspectRatio = UIWidget.AspectRatioSource.Free;

        // 将sprite根据图片帧调整为原始大小 （填充时使用）
        _sprite.MakePixelPerfect();
        return;
    }

    #endregion


    #region SpriteText

    public static void SetText(this SpriteText st, string txt = "")
    {
        st.Text = txt;
    }

    public static void SetText(this SpriteText st, object _value)
    {
        // A null _value throws NullReferenceException at ToString.
        st.SetText(_value.ToString());
    }

    #endregion



    #region Label
    public static void SetText(this UILabel label, object _value)
    {
        if (label != null)
        {
            // A null label is skipped without effect, but a null _value still throws at ToString.
            label.text = _value.ToString();
            return;
        }
    }




    public static void AddText(this UILabel label, object _value)
    {
        if (label != null)
        {
            label.text += _value.ToString();
            return;
        }
    }
    #endregion



    #region localize
    public static void SetText(this UILocalize local, object _value)
    {
        // The key is only written while the GameObject is active; on an inactive one, the call has
        // no effect.
        if (local.gameObject.activeSelf)
            local.key = _value.ToString();
    }
    #endregion

    #endregion

    #endregion




    #region base64
    /// <summary>
    /// 将字符串进行 base64加密
    /// </summary>
    /// <param name="srcTxt"></param>
    /// <returns></returns>
    public static string Base64Encry(this string srcTxt)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(srcTxt);
        return Convert.ToBase64String(bytes);
    }

    /// <summary>
    /// 将base64字符串解密
    /// </summary>
    /// <param name="srcTxt"></param>
    /// <returns></returns>
    public static string Base64Decry(this string srcTxt)
    {
        byte[] bytes = System.Convert.FromBase64String(srcTxt);
        return Encoding.UTF8.GetString(bytes);
    }
    #endregion


    #region 异或加密

    /// <summary>
    /// 将int型 与一个整数进行异或加密
    /// </summary>
    /// <param name="srcInt"></param>
    /// <returns></returns>
    public static int IntEncry(this int srcInt)
    {
        // Uses the mutable IntKey with the same formula as Encrypt; see Encrypt for a worked round
        // trip.
        return ~(srcInt ^ IntKey);
    }

    /// <summary>
    /// 将int型数据与一个整数进行异或解密
    /// </summary>
    /// <param name="srcInt"></param>
    /// <returns></returns>
    public static int IntDecry(this int srcInt)
    {
        return ~srcInt ^ IntKey;
    }

    #endregion

    #region GameObject



    /// <summary>
    /// 隐藏整体物体
    /// </summary>
    /// <param name="trans"></param>
    public static void HideWholeGameobject(this Transform trans)
    {
        Transform wholeTran = trans;

        // Same upward walk as GetWholeTrans. The nearest (Clone)-named transform, trans itself
        // included, or else the root, is the one deactivated.
        while (wholeTran.parent != null)
        {
            if (wholeTran.gameObject.name.EndsWith("(Clone)"))
            {
                break;
            }
            wholeTran = wholeTran.parent;
        }

        wholeTran.gameObject.SetActive(false);
    }


    public static void HideWholeGameobject(this GameObject obj)
    {
        obj.transform.HideWholeGameobject();
    }
    #endregion



    public static CurrencyTypeValuePair GetTicketPrice(this TICKET_TYPE _ticketType)
    {
        if (TICKET_TYPE.Au == _ticketType)
        {
            // Au costs 20 gems and Ag 10; every other ticket type falls through to 5.
            return new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, 20);
        }
        if (TICKET_TYPE.Ag == _ticketType)
        {
            return new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, 10);
        }

        return new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, 5);
    }










    /// <summary>
    /// 根据key 获取某dic值
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="dic"></param>
    /// <param name="_key"></param>
    /// <returns></returns>
    public static T GetResultByKey<T>(this IDictionary<int, T> dic, int _key)
    {
        // Treats the dictionary as ascending thresholds in enumeration order. It returns the value
        // of the first key strictly greater than _key, or else the last entry's value. With keys
        // 10, 20, 30 mapped to A, B, C: 15 gives B, 20 gives C and 35 gives C. An empty dictionary
        // returns default(T).
        KeyValuePair<int, T> tempKvp = new KeyValuePair<int, T>();
        foreach (KeyValuePair<int, T> kvp in dic)
        {
            tempKvp = kvp;
            if (_key < kvp.Key)
            {
                return kvp.Value;
            }

        }
        return tempKvp.Value;
    }

    /// <summary>
    /// 获取某dic的最大key (0 when the dic is empty)
    /// </summary>
    public static int GetMaxKey<T>(this IDictionary<int, T> dic)
    {
        int maxKey = 0;
        bool first = true;
        foreach (KeyValuePair<int, T> kvp in dic)
        {
            // The first flag lets a set of all-negative keys report its real maximum instead of
            // the initial 0.
            if (first || kvp.Key > maxKey)
            {
                maxKey = kvp.Key;
                first = false;
            }
        }
        return maxKey;
    }




    #region mono

    public static T RandKey<T, V>(this IDictionary<T, V> Dic)
    {
        IList<T> keyList = new List<T>(Dic.Keys);
        // The int form of Random.Range excludes the upper bound, so every key index can be picked.
        // An empty dictionary gives Range(0, 0) = 0, and indexing the empty list then throws.
        return keyList[UnityEngine.Random.Range(0, keyList.Count)];
    }


    #endregion

    #region JSON

    /// <summary>
    /// 判断某jsondata字段是否 包含了 key
    /// </summary>
    /// <param name="_jsondata"></param>
    /// <param name="_key"></param>
    /// <returns></returns>
    public static bool ContainsKey(this JsonData _jsondata, object _key)
    {
        // The IDictionary view of JsonData supplies the key lookup.
        IDictionary reData = _jsondata;
        return reData.Contains(_key);
    }
    #endregion



    /// <summary>
    /// 按key取值 如果key不存在 返回默认值
    /// </summary>
    /// <typeparam name="S"></typeparam>
    /// <typeparam name="T"></typeparam>
    /// <param name="dic"></param>
    /// <param name="_key"></param>
    /// <param name="_defaultValue"></param>
    /// <returns></returns>
    public static T GetValueByKey<S, T>(this IDictionary<S, T> dic, S _key, [System.Runtime.InteropServices.Optional]T _defaultValue)
    {
        // The Optional attribute lets callers omit _defaultValue, which then arrives as
        // default(T), for example 0 or null.
        if (dic.ContainsKey(_key))
        {
            return dic[_key];
        }
        else
        {
            return _defaultValue;
        }
    }




    public static string GetAttributeValue(this System.Xml.XmlElement xe, string _key, string _defaultValue = "")
    {
        if (xe.HasAttribute(_key))
        {
            return xe.GetAttribute(_key);
        }
        else
        {
            return _defaultValue;
        }
    }





    /// <summary>
    /// 通过讲 字符串 1:2;2:4 类型的 转换累计为CurrencyTypeValuePair[] 对象数组  返回数组
    /// </summary>
    /// <returns></returns>
    public static CurrencyTypeValuePair[] Conver2CurrencyTypeValuePairArr(this string unlockNeedValueStr)
    {
        List<CurrencyTypeValuePair> lst = new List<CurrencyTypeValuePair>();
        string[] resStrArr = unlockNeedValueStr.Split(';');
        for (int i = 0; i < resStrArr.Length; i++)
        {
            // Pieces that are empty, or that do not split on ':' into exactly two parts, are
            // skipped: "1:2;;3;2:4" yields two pairs, from "1:2" and "2:4". Each kept piece is
            // passed whole to the CurrencyTypeValuePair constructor.
            if (string.Empty.Equals(resStrArr[i]) || 2 != resStrArr[i].Split(':').Length)
            {
                continue;
            }

            lst.Add(new CurrencyTypeValuePair(resStrArr[i]));
        }
        return lst.ToArray();
    }



    /// <summary>
    /// 获取某dictionary的值List
    /// </summary>
    /// <typeparam name="S"></typeparam>
    /// <typeparam name="T"></typeparam>
    /// <param name="dic"></param>
    /// <returns></returns>
    public static List<T> GetValuesLst<S, T>(this IDictionary<S, T> dic)
    {
        List<T> lst = new List<T>();

        // Copies the values into a new list in enumeration order, so later changes to the
        // dictionary do not affect the list.
        foreach (T vals in dic.Values)
        {
            lst.Add(vals);
        }
        return lst;
    }



    /// <summary>
    /// 获取某dictionary的键值List
    /// </summary>
    /// <typeparam name="S"></typeparam>
    /// <typeparam name="T"></typeparam>
    /// <param name="dic"></param>
    /// <returns></returns>
    public static List<S> GetKeysLst<S, T>(this IDictionary<S, T> dic)
    {
        List<S> lst = new List<S>();

        foreach (S keys in dic.Keys)
        {
            lst.Add(keys);
        }
        return lst;
    }







    #region 枚举类型

    /// <summary>
    /// 转换为枚举类型
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="enumStr"></param>
    /// <returns></returns>
    public static T Convert2EnumType<T>(this string enumStr) where T : struct
    {
        // Enum.Parse is case-sensitive here and accepts member names or numeric strings. An
        // unknown name throws ArgumentException.
        return (T)System.Enum.Parse(typeof(T), enumStr);
    }

    /// <summary>
    /// 判断这个字符串是不是一个枚举类型
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="enumStr"></param>
    /// <returns></returns>
    public static bool IsEnumType<T>(this string enumStr) where T : struct
    {
        // Resolves to this class's Contains<T>(T[]) extension, so the match against member names
        // is exact and case-sensitive, and numeric strings return false.
        return System.Enum.GetNames(typeof(T)).Contains(enumStr);
    }

    #endregion



    public static bool Contains<T>(this T[] Arr, T _item)
    {
        for (int i = 0; i < Arr.Length; i++)
        {
            if (Arr[i].Equals(_item))
            {
                return true;
            }
        }
        return false;
    }






    /// <summary>
    /// 通过值查找key
    /// </summary>
    /// <typeparam name="S"></typeparam>
    /// <typeparam name="T"></typeparam>
    /// <param name="dic"></param>
    /// <param name="_value"></param>
    /// <returns></returns>
    public static S GetKeyByValue<S, T>(this IDictionary<S, T> dic, T _value) where T : struct
    {
        foreach (KeyValuePair<S, T> kvPair in dic)
        {
            T temp = kvPair.Value;
            // Returns the first key in enumeration order whose value matches. When none does,
            // default(S) comes back, which for int keys looks the same as a real key 0.
            if (temp.Equals(_value))
            {
                return kvPair.Key;
            }
        }

        return default(S);
    }







    #region UI 类   设置值


    public static void SetValue(this UISlider slider, float _value = 0)
    {
        slider.value = _value;
    }


    public static void SetValue(this UIProgressBar progressBar, float _value = 0)
    {
        progressBar.value = _value;
    }

    public static void SetValue(this UISprite uiSprite, float _value = 0)
    {
        uiSprite.fillAmount = _value;
    }


    public static void SetValue(this UIToggle toggle, bool _value)
    {
        toggle.value = _value;
    }


    #endregion

    #region 地图






    /// <summary>
    /// 根据当前路面形状  以及  下一段 路面的形状  确定转换方式
    /// </summary>
    /// <param name="_curSType"></param>
    /// <param name="_nextType"></param>
    /// <returns></returns>
    public static RoadShapeType GetTransType(this RoadShapeType _curSType, RoadShapeType _nextType)
    {
        // Packs both shapes into one two-digit code: current 1 and next 2 give 12, which is a
        // named RoadShapeType only if the enum defines it. Shape values must stay below 10 for the
        // two digits to remain distinct.
        return (RoadShapeType)((int)_curSType * 10 + (int)_nextType);
    }


    #endregion


    #region 设置三维向量的某一维度的值

    public static Vector3 SetX(this Vector3 vec, float _x)
    {
        // Vector3 is a struct, so vec is a copy and the caller must use the returned vector, as in
        // t.position = t.position.SetX(1).
        vec.x = _x;
        return vec;
    }

    public static Vector3 SetY(this Vector3 vec, float _y)
    {
        vec.y = _y;
        return vec;
    }

    public static Vector3 SetZ(this Vector3 vec, float _z)
    {
        vec.z = _z;
        return vec;
    }

    #endregion

}
