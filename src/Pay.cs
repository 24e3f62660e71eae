/*
 * Bridges in-game purchases to a Java method on the current Android activity. A Buy* call passes a
 * game item number (100, 200 or 201) to SDKRequest_BuyItem, which looks up an SdkDetail in
 * GetShaFaGuanJia and calls the activity's SDKRequest_BuyItem. Request_BuyItem takes an item
 * number as text, logs Umeng.GA pay and use events, and invokes the matching static Action. Start
 * must run before any Buy call, because the activity object is only fetched there. The other Get*
 * methods hold separate item-code and price tables for the same three numbers.
 */
using UnityEngine;
using System;

public class Pay : MonoBehaviour
{
    /// <summary>
    /// Static so that the static Buy methods can reach the activity that Start assigns.
    /// </summary>
    private static AndroidJavaClass cls;
    private static AndroidJavaObject obj;
    public static Action SuperSkillAct;
    public static Action SmallCoinAct;
    public static Action BigCoinAct;



    void Start()
    {
        // UnityPlayer's currentActivity is the usual way to get the running Android activity from
        // Unity.
        cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        obj = cls.GetStatic<AndroidJavaObject>("currentActivity");
    }


    /// <summary>
    /// 收费接口，玩家付钱，游戏-快速屠自用
    /// </summary>
    public static void BuySuperSkill()
    {
        // 100 is the game-side item number that every Get* table keys on.
        SDKRequest_BuyItem(100);
    }

    public static void BuyCoin_1()
    {
        SDKRequest_BuyItem(200);
    }

    public static void BuyCoin_10()
    {
        SDKRequest_BuyItem(201);
    }

    public void Request_BuyItem(string str)
    {
        // int.Parse throws on non-numeric text; numbers other than 100, 200 and 201 match no
        // branch and do nothing.
        int itemNumber = int.Parse(str);
        if (itemNumber == 100)//购买技能-满星回血
        {
            //消费计费事件
            Umeng.GA.Pay(8, 7, 0);
            //记录道具支出事件
            Umeng.GA.Use("13", 1, 0);
            // A handler must already be assigned to SuperSkillAct when this item is reported.
            SuperSkillAct();
        }
        if (itemNumber == 200)//购买1万金币
        {
            //消费计费事件
            Umeng.GA.Pay(1, 7, 0);
            //记录道具支出事件
            Umeng.GA.Use("14", 1, 0);
            SmallCoinAct();
        }
        if (itemNumber == 201)//购买20万金币
        {
            //消费计费事件
            Umeng.GA.Pay(10, 7, 0);
            //记录道具支出事件
            Umeng.GA.Use("15", 1, 0);
            BigCoinAct();
        }
    }


   
    private static void SDKRequest_BuyItem(int itemnumber)
    {
        // Each of the four calls builds a fresh SdkDetail with the same values. Example: 200 gives
        // ItemNumber "002", ItemPrice "1" and ChannelName "200".
        string _channelName = GetShaFaGuanJia(itemnumber).ChannelName;
        string _itemNumber = GetShaFaGuanJia(itemnumber).ItemNumber;
        string _itemPrice = GetShaFaGuanJia(itemnumber).ItemPrice;
        string _itemName = GetShaFaGuanJia(itemnumber).ItemName;

        // The argument order here (number, name, channel, price) differs from the SdkDetail
        // constructor's order and must match the Java method's parameters.
        obj.Call("SDKRequest_BuyItem", _itemNumber, _itemName, _channelName, _itemPrice);
        
    }

    /// <summary>
    ///  阿游戏专用：道具编号、道具价格（单位是分）、道具名称都由客户端定义
    /// </summary>
    /// <param name="itemnumber"></param>
    /// <returns></returns>
    private static SdkDetail GetAiYouXi(int itemnumber)
    {

        // An unmatched item number leaves every field empty, yet the number still goes into
        // ChannelName.
        string _itemNumber = string.Empty;
        string _itemPrice = string.Empty;
        string _itemName = string.Empty;

        if (itemnumber == 100)
        {
            _itemNumber = "91138";
            _itemPrice = "800";
            _itemName = "购买10个国王的零食";
        }
        if (itemnumber == 200)
        {
            _itemNumber = "91136";
            _itemPrice = "100";
            _itemName = "购买10000个金币";
        }
        if (itemnumber == 201)
        {
            _itemNumber = "91137";
            _itemPrice = "1000";
            _itemName = "购买200000个金币";
        }

        // PointName stays empty for this table.
        return new SdkDetail(_itemNumber, _itemPrice, string.Empty, _itemName, itemnumber.ToString());
    }

    /// <summary>
    /// 葡萄大厅SDK计费通道名字，国王的小吃
    /// 
    /// 道具编号：bwpgz001 800 
    /// 道具编号：bwpgz002 100
    /// 道具编号：bwpgz003 1000
    /// </summary>
    /// <param name="itemnumber"></param>
    /// <returns></returns>
    private static SdkDetail GetPuTaoDaTing(int itemnumber)
    {
        // Uses the same price strings as GetAiYouXi under its own item codes, and PointName
        // repeats ItemName.
        string _itemNumber = string.Empty;
        string _itemPrice = string.Empty;
        string _itemName = string.Empty;
        string _pointName = string.Empty;

        if (itemnumber == 100)
        {
            _itemNumber = "bwpgz001";
            _itemPrice = "800";
            _itemName = "购买10个国王的零食";
            _pointName = "购买10个国王的零食";
        }
        if (itemnumber == 200)
        {
            _itemNumber = "bwpgz002";
            _itemPrice = "100";
            _itemName = "购买10000个金币";
            _pointName = "购买10000个金币";
        }
        if (itemnumber == 201)
        {
            _itemNumber = "bwpgz003";
            _itemPrice = "1000";
            _itemName = "购买200000个金币";
            _pointName = "购买200000个金币";
        }


        return new SdkDetail(_itemNumber, _itemPrice, _pointName, _itemName, itemnumber.ToString());
    }

    /// <summary>
    /// 乐视TV SDK计费通道名字，国王的小吃
    /// </summary>
    /// <param name="itemnumber"></param>
    /// <returns></returns>
    private static SdkDetail GetHomeTv(int itemnumber)
    {

        string _itemNumber = string.Empty;
        string _itemPrice = string.Empty;
        string _itemName = string.Empty;
        string _pointName = string.Empty;

        // Produces exactly the same details as GetAli.
        if (itemnumber == 100)
        {
            _itemNumber = "001";
            _itemPrice = "800";
            _itemName = "购买10个国王的零食";
            _pointName = "购买10个国王的零食";
        }
        if (itemnumber == 200)
        {
            _itemNumber = "002";
            _itemPrice = "100";
            _itemName = "购买10000个金币";
            _pointName = "购买10000个金币";
        }
        if (itemnumber == 201)
        {
            _itemNumber = "003";
            _itemPrice = "1000";
            _itemName = "购买200000个金币";
            _pointName = "购买200000个金币";
        }

        return new SdkDetail(_itemNumber, _itemPrice, _pointName, _itemName, itemnumber.ToString());
    }

    /// <summary>
    /// 阿里TVSDK计费通道名字
    /// </summary>
    /// <param name="itemnumber"></param>
    /// <returns></returns>
    private static SdkDetail GetAli(int itemnumber)
    {

        string _itemNumber = string.Empty;
        string _itemPrice = string.Empty;
        string _itemName = string.Empty;
        string _pointName = string.Empty;

        if (itemnumber == 100)
        {
            _itemNumber = "001";
            _itemPrice = "800";
            _itemName = "购买10个国王的零食";
            _pointName = "购买10个国王的零食";
        }
        if (itemnumber == 200)
        {
            _itemNumber = "002";
            _itemPrice = "100";
            _itemName = "购买10000个金币";
            _pointName = "购买10000个金币";
        }
        if (itemnumber == 201)
        {
            _itemNumber = "003";
            _itemPrice = "1000";
            _itemName = "购买200000个金币";
            _pointName = "购买200000个金币";
        }

        return new SdkDetail(_itemNumber, _itemPrice, _pointName, _itemName, itemnumber.ToString());
    }

    /// <summary>
    /// 联通沃商店计费通道名字,文档见"联通SDK计费文档",
    /// 
    /// 道具序号：001 0元 购买10000个金币(测试价格0.01元)
    /// 道具序号：002 0元 购买200000个金币(测试价格0.10元)
    /// 道具序号：003 0元 购买10个国王的零食(测试价格8.00元)
    /// </summary>
    /// <param name="itemnumber"></param>
    /// <returns></returns>
    private static SdkDetail GetLianTong(int itemnumber)
    {

        // Sets no price, so ItemPrice and PointName come back empty. The order is also reversed
        // from the other tables: 100 maps to "003", 200 to "001" and 201 to "002".
        string _itemNumber = string.Empty;
        string _itemName = string.Empty;

        if (itemnumber == 100)
        {
            _itemNumber = "003";
            _itemName = "购买10个国王的零食";
        }
        if (itemnumber == 200)
        {
            _itemNumber = "001";
            _itemName = "购买10000个金币";
        }
        if (itemnumber == 201)
        {
            _itemNumber = "002";
            _itemName = "购买200000个金币";
        }

        return new SdkDetail(_itemNumber, string.Empty, string.Empty, _itemName, itemnumber.ToString());
    }

    /// <summary>
    /// 道具序号：001 大麦 比例1国王小吃10
    /// 道具序号：002 大麦 比例1购买金币1万
    /// 道具序号：003 大麦 比例1购买20万金币
    /// </summary>
    /// <param name="itemnumber"></param>
    /// <returns></returns>
    private static SdkDetail GetDaMai(int itemnumber)
    {
        string _itemNumber = string.Empty;
        string _itemPrice = string.Empty;
        string _itemName = string.Empty;
        string _pointName = string.Empty;

        // Price strings here are a factor of 100 smaller than in GetAiYouXi, for example "8"
        // versus "800" for item 100.
        if (itemnumber == 100)
        {
            _itemNumber = "001";//国王的零食
            _itemPrice = "8";
            _itemName = "购买10个国王的零食";
            _pointName = "购买10个国王的零食";
        }
        if (itemnumber == 200)
        {
            _itemNumber = "002";
            _itemPrice = "1";
            _itemName = "购买10000个金币";
            _pointName = "购买10000个金币";
        }
        if (itemnumber == 201)
        {
            _itemNumber = "003";
            _itemPrice = "10";
            _itemName = "购买200000个金币";
            _pointName = "购买200000个金币";
        }

        return new SdkDetail(_itemNumber, _itemPrice, _pointName, _itemName, itemnumber.ToString());
    }

    /// <summary>
    /// 道具序号：001 沙发管家 比例1国王小吃10
    /// 道具序号：002 沙发管家 比例1购买金币1万
    /// 道具序号：003 沙发管家 比例1购买20万金币
    /// </summary>
    /// <param name="itemnumber"></param>
    /// <returns></returns>
    private static SdkDetail GetShaFaGuanJia(int itemnumber)
    {
        string _itemNumber = string.Empty;
        string _itemPrice = string.Empty;
        string _itemName = string.Empty;
        string _pointName = string.Empty;

        // SDKRequest_BuyItem reads this table, so editing a code or price here changes what
        // reaches the Java call; its values match GetDaMai.
        if (itemnumber == 100)
        {
            _itemNumber = "001";//国王的零食
            _itemPrice = "8";
            _itemName = "购买10个国王的零食";
            _pointName = "购买10个国王的零食";
        }
        if (itemnumber == 200)
        {
            _itemNumber = "002";
            _itemPrice = "1";
            _itemName = "购买10000个金币";
            _pointName = "购买10000个金币";
        }
        if (itemnumber == 201)
        {
            _itemNumber = "003";
            _itemPrice = "10";
            _itemName = "购买200000个金币";
            _pointName = "购买200000个金币";
        }

        return new SdkDetail(_itemNumber, _itemPrice, _pointName, _itemName, itemnumber.ToString());
    }


    /// <summary>
    /// 掌上界道具编码与价格   单位是分。测试价格，上线会改变  （价格是虚拟币金额）
    /// 道具编号：003 800   购买10个国王的零食
    /// 道具编号：001 100   购买10000金币
    /// 道具编号：002 1000  购买200000金币
    /// </summary>
    /// <param name="itemnumber"></param>
    /// <returns></returns>
    private static SdkDetail GetZhangShiJie(int itemnumber)
    {
        string _itemNumber = string.Empty;
        string _itemPrice = string.Empty;
        string _itemName = string.Empty;

        // Like GetLianTong it maps 100 to "003" and 200 to "001", and leaves PointName empty.
        if (itemnumber == 100)
        {
            _itemNumber = "003";//国王的零食
            _itemPrice = "800";
            _itemName = "购买10个国王的零食";
        }
        if (itemnumber == 200)
        {
            _itemNumber = "001";
            _itemPrice = "100";
            _itemName = "购买10000个金币";
        }
        if (itemnumber == 201)
        {
            _itemNumber = "002";
            _itemPrice = "1000";
            _itemName = "购买200000个金币";
        }

        return new SdkDetail(_itemNumber, _itemPrice, string.Empty, _itemName, itemnumber.ToString());
    }


}

/// <summary>
/// Value bundle that the Get* tables return. ChannelName holds the game item number as text, and
/// the constructor takes number, price, point name, item name, then channel.
/// </summary>
public struct SdkDetail
{
    public string ItemNumber;
    public string ItemPrice;
    public string PointName;
    public string ItemName;
    public string ChannelName;

    public SdkDetail(string _itemNumber, string _itemPrice, string _pointName, string _itemName, string _channelName)
    {
        ItemNumber = _itemNumber;
        ItemPrice = _itemPrice;
        PointName = _pointName;
        ItemName = _itemName;
        ChannelName = _channelName;
    }
}
