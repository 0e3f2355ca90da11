using UnityEngine;

/// <summary>
/// 道具Id
/// </summary>


public class DataItemID
{
    /// <summary>
    /// 钻石
    /// </summary>
    public const int diamond = 1;
    /// <summary>
    /// 金币
    /// </summary>
    public const int coin = 2;
    /// <summary>
    /// 体力
    /// </summary>
    public const int physical = 240;
    /// <summary>
    /// vip等级
    /// </summary>
    public const int vip = 803;
    /// <summary>
    /// 关卡星级
    /// </summary>
    public const int level_Star = 804;
    /// <summary>
    /// 道具时间（单次时长）
    /// </summary>
    public const int time = 808;
    /// <summary>
    /// 道具时间（累计时长）
    /// </summary>
    public const int time1 = 809;
    /// <summary>
    /// 道具时间（单次免费时长）
    /// </summary>
    public const int time2 = 810;
    /// <summary>
    /// 体力加速
    /// </summary>
    public const int speedupItem = 811;
    /// <summary>
    /// 幸运下降
    /// </summary>
    public const int luckyDown = 814;
    /// <summary>
    /// 发卡器
    /// </summary>
    public const int freeCard = 815;
    /// <summary>
    /// 金币赛票
    /// </summary>
    public const int coinGameTicket = 816;
    /// <summary>
    /// 钻石赛票
    /// </summary>
    public const int diamondGameTicket = 817;
    /// <summary>
    /// 石油
    /// </summary>
    public const int fuel = 820;
    /// <summary>
    /// 绿油
    /// </summary>
    public const int oilGreen = 820;
    /// <summary>
    /// 蓝油
    /// </summary>
    public const int oilBlue = 821;
    /// <summary>
    /// 红油
    /// </summary>
    public const int oilRed = 822;
	/// <summary>
	/// 魔能
	/// </summary>
	public const int integral = 831;

    /// <summary>
    /// 最多星级
    /// </summary>
    public const int level_Max = 1150;
    /// <summary>
    /// 幸运抽奖券
    /// </summary>
    public const int lucky_Draw = 1160;
    /// <summary>
    /// 全卡
    /// </summary>
    public const int allCard = 1200;
    // 人物//
    /// <summary>
    /// 小伊
    /// </summary>
    public const int avatar_1_JiChu = 100;
    /// <summary>
    /// 夏维依
    /// </summary>
    public const int avatar_2_XiaWieYi = 101;
    /// <summary>
    /// 队长
    /// </summary>
    public const int avatar_3_DuiZhang = 102;
    /// <summary>
    /// 司霸达
    /// </summary>
    public const int avatar_4_SiBaDa = 103;
    /// <summary>
    /// 小头
    /// </summary>
    public const int avatar_5_XiaoTou = 104;

    // 滑板//
    /// <summary>
    /// 缺少滑板1
    /// </summary>
    public const int snowboard_1 = 960;
    /// <summary>
    /// 原版滑板
    /// </summary>
    public const int snowboard_2 = 961;
    /// <summary>
    /// 公用滑板1
    /// </summary>
    public const int snowboard_3 = 962;
    /// <summary>
    /// 公用滑板2
    /// </summary>
    public const int snowboard_4 = 963;
    /// <summary>
    /// 小头的滑板
    /// </summary>
    public const int snowboard_5_XiaoTou = 964;
    /// <summary>
    /// 夏维亿的滑板
    /// </summary>
    public const int snowboard_6_XiaWieYi = 965;
    /// <summary>
    /// 司霸达的滑板
    /// </summary>
    public const int snowboard_7_SiBaDa = 966;
    /// <summary>
    /// 队长的滑板
    /// </summary>
    public const int snowboard_8_DuiZhang = 967;
    /// <summary>
    /// 最强大的滑板
    /// </summary>
    public const int snowboard_9_ChaoJi = 968;

    // 碎块
    /// <summary>
    /// 新手指导碎块
    /// </summary>
    public const int fragment1 = 1000;
    /// <summary>
    /// 竞赛级碎块
    /// </summary>
    public const int fragment2 = 1001;
    /// <summary>
    /// 加速块碎块
    /// </summary>
    public const int fragment3 = 1002;
    /// <summary>
    /// 谷歌式碎块
    /// </summary>
    public const int fragment4 = 1003;
    /// <summary>
    /// 冲浪客碎块
    /// </summary>
    public const int fragment5 = 1004;
    /// <summary>
    /// 寻宝记碎块
    /// </summary>
    public const int fragment6 = 1005;
    /// <summary>
    /// 荒野人家碎块
    /// </summary>
    public const int fragment7 = 1006;
    /// <summary>
    /// 技巧游戏碎块
    /// </summary>
    public const int fragment8 = 1007;
    /// <summary>
    /// 极地碎块
    /// </summary>
    public const int fragment9 = 1008;
    /// <summary>
    /// 险恶丛林碎块
    /// </summary>
    public const int fragment10 = 1009;
    /// <summary>
    /// 悟空碎块
    /// </summary>
    public const int fragment11 = 1010;
    /// <summary>
    /// 黄色面旗帜碎块
    /// </summary>
    public const int fragment12 = 1011;
    /// <summary>
    /// 绚丽的碎块
    /// </summary>
    public const int fragment13 = 1012;
    /// <summary>
    /// 小狗碎块
    /// </summary>
    public const int fragment14 = 1013;
    /// <summary>
    /// 灰熊碎块
    /// </summary>
    public const int fragment15 = 1014;
	/// <summary>
	/// 奖杯碎块2153
	/// </summary>
	public const int fragment16 = 1015;
	/// <summary>
	/// 秘密行动碎块3153
	/// </summary>
	public const int fragment17 = 1016;
	/// <summary>
	/// 集中力碎块0154
	/// </summary>
	public const int fragment18 = 1017;
	/// <summary>
	/// 勇者的纪念碑碎块1154
	/// </summary>
	public const int fragment19 = 1018;
	/// <summary>
	/// 登月事件碎块2154
	/// </summary>
	public const int fragment20 = 1019;
	/// <summary>
	/// 灼热强风碎块3154
	/// </summary>
	public const int fragment21 = 1020;
	/// <summary>
	/// 这片土地碎块115-1
	/// </summary>
	public const int fragment22 = 1021;
	/// <summary>
	/// 勇士的试炼碎块215-1
	/// </summary>
	public const int fragment23 = 1022;
	/// <summary>
	/// 幞幍奇遇碎块315-1
	/// </summary>
	public const int fragment24 = 1023;
	/// <summary>
	/// 力量试炼碎块015-2
	/// </summary>
	public const int fragment25 = 1024;
	/// <summary>
	/// 诺坎帕超越之山碎块115-2
	/// </summary>
	public const int fragment26 = 1025;
	/// <summary>
	/// 飞行碎块215-2
	/// </summary>
	public const int fragment27 = 1026;
	/// <summary>
	/// 滑向苍穹碎块315-2
	/// </summary>
	public const int fragment28 = 1027;
	/// <summary>
	/// 秘密森林碎块1155
	/// </summary>
	public const int fragment29 = 1028;
	/// <summary>
	/// 最高足球赛碎块1256
	/// </summary>
	public const int fragment30 = 1029;
	/// <summary>
	/// 奇迹碎块335-3
	/// </summary>
	public const int fragment31 = 1030;
	/// <summary>
	/// 坎贝尔山碎块435-3
	/// </summary>
	public const int fragment32 = 1031;
	/// <summary>
	/// 灿烂阳光碎块535-3
	/// </summary>
	public const int fragment33 = 1032;
	/// <summary>
	/// 箭头碎块635-3
	/// </summary>
	public const int fragment34 = 1033;
	/// <summary>
	/// 空中飞人碎块735-3
	/// </summary>
	public const int fragment35 = 1034;
	/// <summary>
	/// 冠军杯碎块335-4
	/// </summary>
	public const int fragment36 = 1035;
    /// <summary>
    /// 万能碎块
    /// </summary>
    public const int fragmentSpecial = 1090;


    // 武器//
    /// <summary>
    /// 棒球棍1
    /// </summary>
    public const int weapon_BangQiuGun_1 = 1100;
    /// <summary>
    /// 棒球棍2
    /// </summary>
    public const int weapon_BangQiuGun_2 = 1101;
    /// <summary>
    /// 锤子1
    /// </summary>
    public const int weapon_ChuiZi_1 = 1103;
    /// <summary>
    /// 锤子2
    /// </summary>
    public const int weapon_ChuiZi_2 = 1104;
    /// <summary>
    /// 狼牙棒1
    /// </summary>
    public const int weapon_LangYaBang_1 = 1106;
    /// <summary>
    /// 狼牙棒2
    /// </summary>
    public const int weapon_LangYaBang_2 = 1107;
    /// <summary>
    /// 平底锅1
    /// </summary>
    public const int weapon_PingDiGuo_1 = 1109;
    /// <summary>
    /// 平底锅2
    /// </summary>
    public const int weapon_PingDiGuo_2 = 1110;
    /// <summary>
    /// 盾牌
    /// </summary>
    public const int weapon_DunPai_1 = 1112;
    /// <summary>
    /// 盾牌
    /// </summary>
    public const int weapon_DunPai_2 = 1113;

	// 队长礼包
	public const int gift_duizhang = 1115;

	// 夏维依
	public const int gift_xiaweiyi = 1116;

	// 小头
	public const int gift_xiaotou = 1117;

	// 司霸达
	public const int gift_sibada = 1118;

	// 首充
	public const int gift_shouchong = 1119;

    //---------------------------
    //打包礼包
    //---------------------------

    //石油礼包
    public const int oilGift = 2001;
    //免费石油礼包
    public const int oilFreeGift = 2002;
    //时间礼包
    public const int timeGift = 2003;
    //免费时间礼包
    public const int timeFreeGift = 2004;
    //速度礼包
    public const int speedGift = 2005;
    //免费速度礼包
    public const int speedFreeGift = 2006;
    //小资源礼包
    public const int littleGift = 2007;
    //大资源礼包
    public const int bigGift = 2008;

    //人物礼包
    public const int giftForRole1 = 2011;
    /// <summary>
    /// Role gift ids run 2011 to 2014 in step with the four other characters; the gift for the base
    /// avatar_1_JiChu has no id in this range.
    /// </summary>
    public const int giftForRole2 = 2012;
    /// <summary>
    /// The four role gifts are consecutive, so an index 1 to 4 maps to 2010 + index; a new entry
    /// breaks this unless it keeps the run unbroken.
    /// </summary>
    public const int giftForRole3 = 2013;
    /// <summary>
    /// This is the last id of the role range; the snowboard gifts start at 2021, so the tens digit
    /// separates role, board and weapon gifts.
    /// </summary>
    public const int giftForRole4 = 2014;
    //滑板礼包
    public const int giftForSnowboard1 = 2021;
    /// <summary>
    /// Snowboard gifts repeat the role layout one decade up: 2020 + index, for index 1 to 4.
    /// </summary>
    public const int giftForSnowboard2 = 2022;
    /// <summary>
    /// Keep these ids consecutive, since gifts are addressed only by these plain ints.
    /// </summary>
    public const int giftForSnowboard3 = 2023;
    /// <summary>
    /// This is the last id of the snowboard gift range; weapon gifts start at 2031.
    /// </summary>
    public const int giftForSnowboard4 = 2024;
    //武器礼包
    public const int giftForWeapon1 = 2031;
    /// <summary>
    /// Weapon gifts follow the same layout one decade up again: 2030 + index, for index 1 to 4.
    /// </summary>
    public const int giftForWeapon2 = 2032;
    /// <summary>
    /// Renumbering any gift id here must match the gift table loaded by DataCenter, which looks
    /// gifts up by id.
    /// </summary>
    public const int giftForWeapon3 = 2033;
    /// <summary>
    /// This is the last id of the weapon gift range.
    /// </summary>
    public const int giftForWeapon4 = 2034;

    //小资源礼包
    public const int littleGift1 = 3008;
    /// <summary>
    /// The small resource gifts run 3008 to 3012 as littleGift1 to littleGift5, which gives 3007 +
    /// n; they are separate from littleGift at 2007.
    /// </summary>
    public const int littleGift2 = 3009;
    /// <summary>
    /// Keep the run contiguous if a gift is added between these.
    /// </summary>
    public const int littleGift3 = 3010;
    /// <summary>
    /// There is no gap between 3010 and 3011; an index-based loop would rely on that.
    /// </summary>
    public const int littleGift4 = 3011;
    /// <summary>
    /// This is the upper end of the small resource gift run.
    /// </summary>
    public const int littleGift5 = 3012;
    /// <summary>
    /// 远程攻击卡id
    /// </summary>
    public const int attck_id = 4000;
    

}
