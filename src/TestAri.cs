/*
 * Debug MonoBehaviour that reads game tables through the DBManager singleton, formats them into
 * one multi-line string per report and writes that string to the Unity console. Update polls the
 * keyboard each frame and runs only the dungeon report when A is pressed. The other report and
 * experiment methods run only when called. Most reports follow one path: fetch an array, split a
 * packed field with a GlobalFunction helper, look up each id, skip ids that resolve to null, and
 * append text. Encrypt and Decrypt share the encryptKey field and pass text through DES and
 * Base64.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
public class TestAri : MonoBehaviour {

    public Text testText;

    /// <summary>
    /// Input for TestNumber: int.Parse turns "-100" into -100, so that method logs -100 and then
    /// -90. Text that is not an integer makes int.Parse throw.
    /// </summary>
    private string tesss = "-100";
    /// <summary>
    /// Encrypt and Decrypt use its UTF-16 bytes as the DES key. That is two bytes per character, so
    /// these four characters give the eight bytes DES needs. A key that DES rejects makes the call
    /// throw, and each method's catch then returns its input unchanged.
    /// </summary>
    private string encryptKey = "hkey";

    // Use this for initialization
    void Start () {
    }

    /// <summary>
    /// GetKeyDown is true only on the frame the key goes down, so holding A builds the dungeon
    /// report once per press, not once per frame.
    /// </summary>
    private void Update() {
        if (Input.GetKeyDown(KeyCode.A)) {
            OrderDungeonData();
        }
    }

    /// <summary>
    /// For each place whose Mst field is not the "0" marker, adds the place name and then a line of
    /// monster name:count pairs taken from SplitStringKeyValue. Places marked "0" add nothing, not
    /// even their name.
    /// </summary>
    void OrderPlaceMstData() {
        string str = string.Empty;
        PlaceData[] psArray = Singleton<DBManager>.Instance.GetPlaceDataArray();
        int length = psArray.Length;
        for (int i = 0; i < length; i++) {
            if (!psArray[i].Mst.Equals("0")) {
                str = str + psArray[i].Name + "\n";
                List<KeyValuePair<string, int>> mstList = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(psArray[i].Mst);
                int mstCount = mstList.Count;
                for (int j = 0; j < mstCount; j++) {
                    MstData mdData = Singleton<DBManager>.Instance.GetMstData(mstList[j].Key);
                    str = str + mdData.Name + ":" + mstList[j].Value + ", ";
                }

                // Closes the place's monster line; the ", " after the last pair is left in place.
                str += "\n";
            }

        }
        Debug.Log(str);
    }

    /// <summary>
   /// 梳理怪物数据
   /// </summary>
    void OrderMstData() {


        string str = string.Empty;
        // Reads the monster table's dataArray field directly; null slots in it are skipped below.
        MstData[] mstArray = Singleton<DBManager>.Instance.mst.dataArray;
        int length = mstArray.Length;
        for (int i = 0; i < length; i++) {
            MstData md = mstArray[i];
            if (md != null) {
                str += MstDebug(md);
            }
        }
        Debug.Log(str);


    }

    /// <summary>
    /// Builds one monster's block: a header line with name, Hp, damage and id, then a fixed-drop
    /// line parsed from Reward and a chance-drop line parsed from Chanceget. Each drop key is
    /// looked up as an item. Unknown ids are logged as errors and left out of the text, so a drop
    /// line can end up with only its label.
    /// </summary>
    string MstDebug(MstData md) {
        string str = " Name : " + md.Name + " Hp : "
                   + md.Maxhp + "  damage : " + md.Damage
                   + " ID : " + md.Id + "\n";
        str += "    掉落:";
        List<HKeyValue<string, float>> rd = Singleton<GlobalFunction>.Instance.SplitStringHKeyValueFloat(md.Reward);
        int l = rd.Count;
        for (int i = 0; i < l; i++) {
            ItemData itemData = Singleton<DBManager>.Instance.GetItemData(rd[i].hKey);
            if (itemData == null) {
                Debug.LogError(rd[i].hKey + "id 不存在");
                continue;
            }
            str += itemData.Name + ":"
                                 + rd[i].hValue + " ,";
        }
        // A Chanceget of exactly "0", the same text as UConst.ValueNull, means no chance drops.
        // That case prints the "none" label instead of parsing the field.
        if (!md.Chanceget.Equals("0")) {
            str += "\n    概率掉落:";
            rd = Singleton<GlobalFunction>.Instance.SplitStringHKeyValueFloat(md.Chanceget);
            l = rd.Count;
            for (int i = 0; i < l; i++) {
                ItemData itemData = Singleton<DBManager>.Instance.GetItemData(rd[i].hKey);
                if (itemData == null) {
                    Debug.LogError(rd[i].hKey + "id 不存在");
                    continue;
                }
                str += itemData.Name + ":"
                                     + rd[i].hValue + " ,";
            }
        }
        else {
            str += "\n    概率掉落: 无";

        }

        str += "\n";
        return str;
    }

    /// <summary>
    /// Runs on the A key. Writes one heading per dungeon level, each followed by that level's
    /// monster lines from the overload below, and logs everything as one message.
    /// </summary>
    void OrderDungeonData() {

        string str = string.Empty;
        DungeonData[] ddata = Singleton<DBManager>.Instance.GetDungeonDataArray();
        int l = ddata.Length;
        for (int i = 0; i < l; i++) {
            str += ddata[i].Level + "层 : \n";
            str += OrderDungeonData(ddata[i]);
        }
        Debug.Log(str);
    }

    /// <summary>
    /// Only the keys of the parsed Mst pairs are used; their float values are ignored. A found
    /// monster adds a line, and the continue skips the log after it. A missing id gets a plain
    /// Debug.Log, not an error, and adds no text. Each level ends with a blank line.
    /// </summary>
    string OrderDungeonData(DungeonData dd) {
        string str = string.Empty;
        List<HKeyValue<string,float>> mst = Singleton<GlobalFunction>.Instance.SplitStringHKeyValueFloat(dd.Mst);
        int l = mst.Count;
        for (int i = 0; i < l; i++) {
            MstData mstData = Singleton<DBManager>.Instance.GetMstData(mst[i].hKey);
            if (mstData != null) {
                str += " Name:"
                       + mstData.Name + " Hp:" +
                       mstData.Maxhp + "  damage:" +
                       mstData.Damage + "        ID:"
                       + mstData.Id + "\n";
                continue;
            }

            Debug.Log("怪物不存在" + mst[i].hKey);

        }
        str += "\n";
        return str;
    }

    void OrderPlaceEvent() {

        PlaceData[] pds = Singleton<DBManager>.Instance.GetPlaceDataArray();
        string str = string.Empty;
        for (int i = 0; i < pds.Length; i++) {
            str = str + pds[i].Name + ":\n";
            str = str + OrederPlaceEvent(pds[i]);


        }
        Debug.Log(str);
    }

    /// <summary>
    /// Splits Haveevent on commas and looks each piece up as a mission id. Ids with no mission are
    /// dropped without a log. Pieces are not trimmed, so "a, b" looks up " b" with its leading
    /// space.
    /// </summary>
    string OrederPlaceEvent(PlaceData pd) {
        string retStr = string.Empty;
        string[] evid = pd.Haveevent.Split(',');
        int l = evid.Length;
        for (int i = 0; i < l; i++) {
            MissionData md = Singleton<DBManager>.Instance.GetMissionData(evid[i]);
            if (md != null)
                retStr = retStr + md.Name + "  " + md.Desc + "\n";

        }
        return retStr;
    }


    /// <summary>
    /// Groups each make-table entry's item under the item's Type and lists it as "id : name".
    /// Entries whose Id has no item are logged and skipped. Within a group, items keep table order.
    /// The finished report goes out through Debug.LogError.
    /// </summary>
    void OrderMakeTable() {
        MakeTableData[] mtd = Singleton<DBManager>.Instance.GetMakeTableDataArray();
        Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();
        int l = mtd.Length;
        for (int i = 0; i < l; i++) {
            ItemData itemData = Singleton<DBManager>.Instance.GetItemData(mtd[i].Id);
            if (itemData == null) {
                Debug.LogError("数据错误，，id 不存在 ：" + mtd[i].Id);
                continue;
            }

            // The first item of a type creates that type's list; both branches then add the same
            // line.
            if (dic.ContainsKey(itemData.Type)) {
                dic[itemData.Type].Add(itemData.Id + " : " + itemData.Name);
            }
            else {
                dic.Add(itemData.Type, new List<string>());
                dic[itemData.Type].Add(itemData.Id + " : " + itemData.Name);
            }
        }
        string str = string.Empty;
        foreach (var item in dic) {
            str = str + item.Key + " : \n";
            l = item.Value.Count;
            for (int i = 0; i < l; i++) {
                str = str + item.Value[i] + "\n";
            }
        }
        Debug.LogError(str);
    }

    /// <summary>
    /// OrderByDescending is a stable sort, so the two entries with value 1 keep their order, 3
    /// before 5. The sorted keys come out as 6, 1, 2, 3, 5, 4. ToDictionary copies that sequence
    /// into a new dictionary, which the second loop prints.
    /// </summary>
    void SortDic() {

        Dictionary<string, int> dic = new Dictionary<string, int>();
        dic.Add("1", 3);
        dic.Add("2", 2);
        dic.Add("3", 1);
        dic.Add("4", 0);
        dic.Add("5", 1);
        dic.Add("6", 10);

        foreach (var item in dic) {
            Debug.Log(string.Format("key {0} value{1}", item.Key, item.Value));

        }
        var result = dic.OrderByDescending(pair => pair.Value);
        dic = result.ToDictionary(pair => pair.Key, pair => pair.Value);
        foreach (var item in dic) {
            Debug.Log(string.Format("sort key {0} value{1}", item.Key, item.Value));

        }
    }



    void TestDataBase() {
        // Looks up the make-table building's Require field, splits it into item id and count
        // pairs, and logs each item's name with its count.
        BuildingData bd = Singleton<DBManager>.Instance.GetBuildingData(UConst.BuildingType_MakeTable);
        List<KeyValuePair<string, int>> bds = Singleton<GlobalFunction>.Instance.SplitStringKeyValue(bd.Require);
        for (int i = 0; i < bds.Count; i++) {
            Debug.Log(Singleton<DBManager>.Instance.GetItemData(bds[i].Key).Name + " : " + bds[i].Value);
        }
    }

    public void TestNumber() {
        int c = int.Parse(tesss);
        Debug.LogError(c);
        Debug.Log(c + 10);
    }

    /// <summary>
    /// Steps day by day, adding TestLifeCircle's rate to amount until amount reaches 20. From 0,
    /// day one adds 0.1 and day two about 0.1017, so growth speeds up while amount is at most 15
    /// and slows above that.
    /// </summary>
    void TestCircle() {

        float amount = 0;
        float balancedAmount = 30;
        float speed = 0.5f;
        int day = 1;
        do {
            Debug.LogError("第几天：" + day);
            amount += TestLifeCircle(amount, balancedAmount, speed);
            day++;
        } while (amount < 20);


    }

    /// <summary>
    /// Piecewise rate. Above balancedAmount the rate is zero. Above half of balancedAmount it is
    /// speed scaled by the remaining gap. Otherwise it is baseCircle plus speed scaled by amount.
    /// With 30 and 0.5: amount 10 gives 0.1 + 0.5*10/30 ≈ 0.267, amount 20 gives 0.5*10/30 ≈ 0.167,
    /// and exactly 30 falls in the middle branch and gives 0. At the halfway mark the rate drops
    /// from 0.35 at 15 to just under 0.25 right above it.
    /// </summary>
    float TestLifeCircle(float amount, float balancedAmount, float speed) {
        float circle = 0;
        float baseCircle = 0.1f;
        if (amount > balancedAmount) {
            circle = 0;
        } else if (amount > (balancedAmount * 0.5f)) {
            circle = speed * (balancedAmount - amount) / balancedAmount;


        } else {
            circle = baseCircle + (speed * amount / balancedAmount);
        }

        Debug.LogError( string.Format("Amount: {0} balancedAmount : {1} speed ： {2}  circle = {3} ",amount,balancedAmount,speed,circle));

        return circle;
    }

    /// <summary>
    /// Round-trip check: encrypts a long sample, logs the Base64, then decrypts that text with "
    /// 11" appended. Decrypt returns its input unchanged whenever decoding throws, so the second
    /// log shows either plain text or the altered ciphertext.
    /// </summary>
    void TestEncrypt() {
        string str1 = "name:'烤鱼',type: 'cooked',desc: '香喷喷的烤鱼料理。',effect: { full: 15,ps: 10},canUse: true,name:'烤鱼',type: 'cooked',desc: '香喷喷的烤鱼料理。',effect: { full: 15,ps: 10},canUse: true,name:'烤鱼',type: 'cooked',desc: '香喷喷的烤鱼料理。',effect: { full: 15,ps: 10},canUse: true,name:'烤鱼',type: 'cooked',desc: '香喷喷的烤鱼料理。',effect: { full: 15,ps: 10},canUse: true,name:'烤鱼',type: 'cooked',desc: '香喷喷的烤鱼料理。',effect: { full: 15,ps: 10},canUse: true,name:'烤鱼',type: 'cooked',desc: '香喷喷的烤鱼料理。',effect: { full: 15,ps: 10},canUse: true,name:'烤鱼',type: 'cooked',desc: '香喷喷的烤鱼料理。',effect: { full: 15,ps: 10},canUse: true,name:'烤鱼',type: 'cooked',desc: '香喷喷的烤鱼料理。',effect: { full: 15,ps: 10},canUse: true,name:'烤鱼',type: 'cooked',desc: '香喷喷的烤鱼料理。',effect: { full: 15,ps: 10},canUse: true,name:'烤鱼',type: 'cooked',desc: '香喷喷的烤鱼料理。',effect: { full: 15,ps: 10},canUse: true,name:'烤鱼',type: 'cooked',desc: '香喷喷的烤鱼料理。',effect: { full: 15,ps: 10},canUse: true,name:'烤鱼',type: 'cooked',desc: '香喷喷的烤鱼料理。',effect: { full: 15,ps: 10},canUse: true,name:'烤鱼',type: 'cooked',desc: '香喷喷的烤鱼料理。',effect: { full: 15,ps: 10},canUse: true,name:'烤鱼',type: 'cooked',desc: '香喷喷的烤鱼料理。',effect: { full: 15,ps: 10},canUse: true,name:'烤鱼',type: 'cooked',desc: '香喷喷的烤鱼料理。',effect: { full: 15,ps: 10},canUse: true,name:'烤鱼',type: 'cooked',desc: '香喷喷的烤鱼料理。',effect: { full: 15,ps: 10},canUse: true,name:'烤鱼',type: 'cooked',desc: '香喷喷的烤鱼料理。',effect: { full: 15,ps: 10},canUse: true,name:'烤鱼',type: 'cooked',desc: '香喷喷的烤鱼料理。',effect: { full: 15,ps: 10},canUse: true,name:'烤鱼',type: 'cooked',desc: '香喷喷的烤鱼料理。',effect: { full: 15,ps: 10},canUse: true,name:'烤鱼',type: 'cooked',desc: '香喷喷的烤鱼料理。',effect: { full: 15,ps: 10},canUse: true,name:'烤鱼',type: 'cooked',desc: '香喷喷的烤鱼料理。',effect: { full: 15,ps: 10},canUse: true,name:'烤鱼',type: 'cooked',desc: '香喷喷的烤鱼料理。',effect: { full: 15,ps: 10},canUse: true,";
        str1 = Encrypt(str1);
        Debug.Log("加密后 ：" + str1);
        str1 = Decrypt(str1 + " 11");
        Debug.Log("解密后 ：" + str1);

    }
    /// <summary>
    /// Encodes the text as UTF-16, runs it through a DES encryptor that uses the same encryptKey
    /// bytes as key and IV, and returns the result as Base64. FlushFinalBlock must run before
    /// ToArray because it writes the padded last block; without it that block would be missing. On
    /// any exception the method returns the unencrypted input.
    /// </summary>
    string Encrypt(string str) {
        try {
            byte[] key = System.Text.Encoding.Unicode.GetBytes(encryptKey);
            byte[] data = System.Text.Encoding.Unicode.GetBytes(str);
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            MemoryStream MStream = new MemoryStream();
            CryptoStream CStream = new CryptoStream(MStream, des.CreateEncryptor(key, key),
                CryptoStreamMode.Write);
            CStream.Write(data, 0, data.Length);
            CStream.FlushFinalBlock();
            byte[] retB = MStream.ToArray();
            CStream.Close();
            MStream.Close();
            return Convert.ToBase64String(retB);
        } catch {

            return str;
        }
    }
    /// <summary>
    /// Reverses Encrypt with the same bytes as key and IV: decodes Base64, decrypts through a
    /// write-mode CryptoStream into memory, and reads the bytes back as UTF-16. Input that is not
    /// valid Base64, or data whose padding check fails in FlushFinalBlock, lands in the catch,
    /// which returns the input string.
    /// </summary>
    string Decrypt(string str) {
        try {
            byte[] key = System.Text.Encoding.Unicode.GetBytes(encryptKey);
            byte[] data = Convert.FromBase64String(str);
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            MemoryStream MStream = new MemoryStream();
            CryptoStream CStream = new CryptoStream(MStream, des.CreateDecryptor(key, key),
                CryptoStreamMode.Write);
            CStream.Write(data, 0, data.Length);
            CStream.FlushFinalBlock();
            byte[] retB = MStream.ToArray();
            CStream.Close();
            MStream.Close();
            return System.Text.Encoding.Unicode.GetString(retB);
        } catch {
            return str;
        }
    }

}
