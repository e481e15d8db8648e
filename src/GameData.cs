using System.Collections.Generic;

//游戏等级数据
public class GameLevData
{
	public int id;
	/// <summary>
	/// Has no initializer, so it stays null until it is assigned.
	/// </summary>
	public List<GameTargetData> gameTargetList;
	public int awardType = 1;	//奖励类型1:金币,2:道具
	public int reward;			//奖励数量
	public float minWind;		//最小风力
	public float maxWind;		//最大风力
	public int obstacle;		//障碍数
	/// <summary>
	/// Defaults to 1 so a level that sets no count still has one target.
	/// </summary>
	public int bridleCount = 1;	//靶子数量
	public float distBridle;		//靶子距离近大远小默认距离
	public TargetType bridleMoveType;				//靶子运动类型
	public float bridleMoveRange;		//靶子运动范围默认为0，如果运动范围为0，靶子不会动
	public float bridleMoveCycle;		//靶子运动周期
	public float bridleDistAdd;		//靶子每次射击后正面距离增加距离
	public int bridleDistLife;		//靶子正面距离增加最大次数
	public int arrowCount;			//10:可使用弓箭数量
	public int scene = 1;		//场景
	public float degreeOfDifficulty;	//难度系数
	/// <summary>
	/// Defaults to -1 rather than 0, so an unset value stays distinct from an id of 0.
	/// </summary>
	public int chestid = -1;				//打开宝箱id
	public bool isOverAdvance;				//是否修正
	public int specId;						//本关特殊id，和n组队可能绑定	
	public string umengID;		//友盟id
}
//多人训练每轮数据
public class ClassicRoundData
{
	public float minWind;		//最小风力
	public float maxWind;		//最大风力
	public float distBridle;		//靶子距离
	public int arrowCount;			//10:可使用弓箭数量
	public float diffcult = 1f;	//难度系数
}
//射箭竞赛数据
public class ClassicSoloData
{
	public int id;			//类型
	public int reward;		//奖励
	public int exp;			//经验
	public int fee;			//报名费
	public string mapPath;	//预制路径	
	public int minOnline;		//最小开放等级
	public int maxOnline;		//最大开放等级
	public int threshold = -1;		//胜利所需连续成功的场次(-1:设置无限为一个较大值)
	public int bridleCount = 1;		//靶子数量
	public TargetType bridleMoveType;			//靶子运动类型
	public float bridleMoveRange;	//靶子运动范围默认为0，如果运动范围为0，靶子不会动
	public float bridleMoveCycle;	//靶子运动周期
	public float degreeOfDifficulty = 1;	//难度系数
	public int scene = 1;			//场景
	public int integration;		//获得胜利积分
	/// <summary>
	/// Stays null until assigned, since it has no initializer.
	/// </summary>
	public List<ClassicRoundData> roundDatas;		//每轮数据
	public int self;			//练习
	public string umengID;		//友盟ID
	public UnityEngine.Vector3 partiOffset;//粒子偏移
}
//流程节点数据
public class GameProcFlow
{
	public ShootStatus type;
	/// <summary>
	/// Both branch targets start at -1 when no successor is given.
	/// </summary>
	public int NextWhensuccess = -1;
	public int NextWhenfail = -1;
	public UnityEngine.Object callbackClass = null;
	/// <summary>
	/// Optional parameters repeat the field defaults, so a node built with only a status keeps -1
	/// for both branches and a null callback.
	/// </summary>
	public GameProcFlow(ShootStatus type, int NextWhensuccess = -1, int NextWhenfail = -1, UnityEngine.Object callbackClass = null)
	{
		this.type = type;
		this.NextWhensuccess = NextWhensuccess;
		this.NextWhenfail = NextWhenfail;
		this.callbackClass = callbackClass;
	}
}
public class ChestData
{
    public int id;
    /// <summary>
    /// Both lists stay null until assigned.
    /// </summary>
    public List<AwardType> awtype;
    public List<int> award;
}
