/*
 * Holds the game's user-facing text in public static fields and fills them once, when the
 * component wakes, from one of two hard-coded tables. Awake maps the three Chinese system
 * languages to Chinese and every other language to the English table in Default, and records the
 * choice in LANGUAGE. Because the fields are static, any script can read them by class name
 * without a reference, but they stay null until some instance has run Awake. Statics keep whatever
 * was last written, so both tables must keep assigning the same field set.
 */
using UnityEngine;

[System.Serializable]
public class MyString : MonoBehaviour {

	/// <summary>
	/// Set only in Awake. Calling Chinese or Default directly swaps the text but leaves this value
	/// unchanged, so code that branches on it can disagree with what is on screen.
	/// </summary>
	[System.NonSerialized]
	public static MyLanguage LANGUAGE;
	/// <summary>
	/// In the English table, STRING1 to STRING14 hold the training texts: control layout, moving to
	/// portals, jumping, shooting and the red-ball task. Embedded \n breaks lines, and a leading or
	/// trailing \n adds blank space around a block.
	/// </summary>
	[System.NonSerialized]
	public static string STRING1;
	[System.NonSerialized]
	public static string STRING2;
	[System.NonSerialized]
	public static string STRING3;
	[System.NonSerialized]
	public static string STRING4;
	[System.NonSerialized]
	public static string STRING5;
	[System.NonSerialized]
	public static string STRING6;
	[System.NonSerialized]
	public static string STRING7;
	[System.NonSerialized]
	public static string STRING8;
	[System.NonSerialized]
	public static string STRING9;
	[System.NonSerialized]
	public static string STRING10;
	[System.NonSerialized]
	public static string STRING11;
	[System.NonSerialized]
	public static string STRING12;
	[System.NonSerialized]
	public static string STRING13;
	[System.NonSerialized]
	public static string STRING14;
	/// <summary>
	/// STRING15 to STRING38 are level hints about enemies, weapons and gates. STRING23 is the
	/// rating request, and STRING24 and STRING38 are short readiness prompts.
	/// </summary>
	[System.NonSerialized]
	public static string STRING15;
	[System.NonSerialized]
	public static string STRING16;
	[System.NonSerialized]
	public static string STRING17;
	[System.NonSerialized]
	public static string STRING18;
	[System.NonSerialized]
	public static string STRING19;
	[System.NonSerialized]
	public static string STRING20;
	[System.NonSerialized]
	public static string STRING21;
	[System.NonSerialized]
	public static string STRING22;
	[System.NonSerialized]
	public static string STRING23;
	[System.NonSerialized]
	public static string STRING24;
	[System.NonSerialized]
	public static string STRING25;
	[System.NonSerialized]
	public static string STRING26;
	[System.NonSerialized]
	public static string STRING27;
	[System.NonSerialized]
	public static string STRING28;
	[System.NonSerialized]
	public static string STRING29;
	[System.NonSerialized]
	public static string STRING30;
	[System.NonSerialized]
	public static string STRING31;
	[System.NonSerialized]
	public static string STRING32;
	[System.NonSerialized]
	public static string STRING33;
	[System.NonSerialized]
	public static string STRING34;
	[System.NonSerialized]
	public static string STRING35;
	[System.NonSerialized]
	public static string STRING36;
	[System.NonSerialized]
	public static string STRING37;
	[System.NonSerialized]
	public static string STRING38;
	
	/// <summary>
	/// From STRING39 onward, the fields serve the weapon shop and upgrade screens: purchase
	/// results, item names, costs and stats. Several English values, such as STRING53, STRING55,
	/// STRING61 and STRING62, end with a space, so anything appended after them stays separated.
	/// </summary>
	[System.NonSerialized]
	public static string STRING39;
	[System.NonSerialized]
	public static string STRING40;
	[System.NonSerialized]
	public static string STRING41;
	[System.NonSerialized]
	public static string STRING42;
	[System.NonSerialized]
	public static string STRING43;
	[System.NonSerialized]
	public static string STRING44;
	[System.NonSerialized]
	public static string STRING45;
	[System.NonSerialized]
	public static string STRING46;
	[System.NonSerialized]
	public static string STRING47;
	[System.NonSerialized]
	public static string STRING48;
	[System.NonSerialized]
	public static string STRING49;
	[System.NonSerialized]
	public static string STRING50;
	[System.NonSerialized]
	public static string STRING51;
	[System.NonSerialized]
	public static string STRING52;
	[System.NonSerialized]
	public static string STRING53;
	[System.NonSerialized]
	public static string STRING54;
	[System.NonSerialized]
	public static string STRING55;
	[System.NonSerialized]
	public static string STRING56;
	[System.NonSerialized]
	public static string STRING57;
	[System.NonSerialized]
	public static string STRING58;
	[System.NonSerialized]
	public static string STRING59;
	[System.NonSerialized]
	public static string STRING60;
	/// <summary>
	/// STRING60, STRING60_1 and STRING60_2 hold weapon range and damage lines. The suffixed names
	/// are ordinary separate fields, so each table must assign them explicitly like the rest.
	/// </summary>
	[System.NonSerialized]
	public static string STRING60_1;
	[System.NonSerialized]
	public static string STRING60_2;
	[System.NonSerialized]
	public static string STRING61;
	[System.NonSerialized]
	public static string STRING62;
	[System.NonSerialized]
	public static string STRING63;
	[System.NonSerialized]
	public static string STRING64;
	[System.NonSerialized]
	public static string STRING65;

	[System.NonSerialized]
	public static string STRING66;
	[System.NonSerialized]
	public static string STRING67;
	[System.NonSerialized]
	public static string STRING68;
	[System.NonSerialized]
	public static string STRING69;
	/// <summary>
	/// In English this is "Slot " with a trailing space, while STRING68 and STRING69 already
	/// include their slot number.
	/// </summary>
	[System.NonSerialized]
	public static string STRING69_1;
	[System.NonSerialized]
	public static string STRING70;
	[System.NonSerialized]
	public static string STRING71;
	[System.NonSerialized]
	public static string STRING72;
	[System.NonSerialized]
	public static string STRING73;
	[System.NonSerialized]
	public static string STRING74;
	[System.NonSerialized]
	public static string STRING75;
	

	/// <summary>
	/// STRING76 to STRING82 label weapon-slot buttons. Several contain \n to split a short label
	/// over two lines, e.g. "Change\nSlot 1".
	/// </summary>
	[System.NonSerialized]
	public static string STRING76;
	[System.NonSerialized]
	public static string STRING77;
	[System.NonSerialized]
	public static string STRING78;
	[System.NonSerialized]
	public static string STRING79;
	[System.NonSerialized]
	public static string STRING80;
	[System.NonSerialized]
	public static string STRING81;
	[System.NonSerialized]
	public static string STRING82;

	/// <summary>
	/// STRING83 to STRING86 are settings labels with one string per state: slide pad or buttons,
	/// sounds disabled or enabled.
	/// </summary>
	[System.NonSerialized]
	public static string STRING83;
	[System.NonSerialized]
	public static string STRING84;
	[System.NonSerialized]
	public static string STRING85;
	[System.NonSerialized]
	public static string STRING86;

	[System.NonSerialized]
	public static string STRING87;
	[System.NonSerialized]
	public static string STRING88;

	/// <summary>
	/// STRING89 to STRING91 are world descriptions, each shaped as a title, a line of dashes, a
	/// blank line and then story text.
	/// </summary>
	[System.NonSerialized]
	public static string STRING89;
	[System.NonSerialized]
	public static string STRING90;
	[System.NonSerialized]
	public static string STRING91;

	/// <summary>
	/// STRING92 to STRING112 cover the main menu, level names, pause options, mission results, the
	/// rating buttons and the exit confirmation, which ends with the Yes and No pair.
	/// </summary>
	[System.NonSerialized]
	public static string STRING92;
	[System.NonSerialized]
	public static string STRING93;
	[System.NonSerialized]
	public static string STRING94;
	[System.NonSerialized]
	public static string STRING95;
	[System.NonSerialized]
	public static string STRING96;
	[System.NonSerialized]
	public static string STRING97;

	[System.NonSerialized]
	public static string STRING98;
	[System.NonSerialized]
	public static string STRING99;
	[System.NonSerialized]
	public static string STRING100;
	[System.NonSerialized]
	public static string STRING101;
	/// <summary>
	/// "Weapon" and "Upgrade" are stored as two fields, not one phrase.
	/// </summary>
	[System.NonSerialized]
	public static string STRING102_1;
	[System.NonSerialized]
	public static string STRING102_2;
	[System.NonSerialized]
	public static string STRING103;
	[System.NonSerialized]
	public static string STRING104;
	[System.NonSerialized]
	public static string STRING105;
	[System.NonSerialized]
	public static string STRING106;

	[System.NonSerialized]
	public static string STRING107;

	[System.NonSerialized]
	public static string STRING108;
	[System.NonSerialized]
	public static string STRING109;
	[System.NonSerialized]
	public static string STRING110;
	[System.NonSerialized]
	public static string STRING111;
	[System.NonSerialized]
	public static string STRING112;
	
	/// <summary>
	/// Runs when the object loads. Unity does not fix Awake order between objects unless script
	/// execution order is set, so another script reading these fields in its own Awake may still
	/// see null. If several instances exist, each one rewrites the same statics with the same text.
	/// </summary>
	public virtual void Awake () {
	
		// Reset first, because static fields persist across scene loads. Without this, a value
		// from an earlier Awake in the same session would carry over.
		LANGUAGE = MyLanguage.Default;

		// Example: ChineseTraditional matches the third comparison and selects the Chinese table,
		// while Japanese matches none and keeps Default, which gives English.
		if(Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional) 
			LANGUAGE = MyLanguage.Chinese;

		// The default branch catches any MyLanguage value other than Chinese. A language added to
		// the enum without its own case here therefore falls back to English.
		switch(LANGUAGE) {
			case MyLanguage.Chinese:
			Chinese();
			break;
			default:
			Default();
			break;
		}
	
	}
	
	/// <summary>
	/// Assigns every field that Default assigns, with Chinese text, so a switch between tables
	/// leaves no field holding the other language. Being public and virtual, it can be called later
	/// or overridden, but neither updates LANGUAGE.
	/// </summary>
	public virtual void Chinese () {
	// As in the English table, this value starts and ends with \n, which pads the block with blank
	// lines.
	STRING1 = "\n有两个控制面板，可从主菜单选取 \n";
	STRING2 = "但是两个控制板的向左/向右，跳跃键一直都可用";
	STRING3 = "左下和右下处是操控机器人的控制面板\n每次只有其中一处控制板会被激活\n另外一块控制板则会被停用\n";
	STRING4 = "点击下面的按钮继续";
	STRING5 = "根据提示 完成动作练习\n走向右方的通道入口\n使用右下或左下方的控制板来进行移动";
	STRING6 = "走向右方的通道入口！";
	STRING7 = "提示：使用与所选方向键相反一边的跳跃键会更容易\n例如：用左边的方向键来移动，右边的跳跃键进行跳跃。反之亦可\n";
	STRING8 = "朝左上方的下一个通道入口前进\n点击控制面板上方来跳跃!\n在跳跃之前先要加速\n\n";
	STRING9 = "点击控制面板以外的任意处进行射击\n左上方的条块显示的是剩余的射击能量";
	STRING10 = "继续！";
	STRING11 = "射击所有的红色小球\n点击小球的正确位置来射击\n每次射击后能量条会显示能量减少.";
	STRING12 = "很好!\n走向最后一个通道入口 完成训练!";
	STRING13 = "总共有10个红色的球\n射击所有的小球\n然后找到通道入口\n你可以在屏幕上方查看状态和分数\n小心！不要碰撞到小球.";
	STRING14 = "开始！";
	STRING15 = "铁墙可以移动\n在你完成任务之后，铁墙会自动移开.\n\n提示：想要射击的更准\n当敌人在右边时，使用左边的控制板\n当敌人在左侧时，使用右侧的控制板";
	STRING16 = "摧毁墙后的2个红色小球\n向墙壁发射火箭\n火箭会对周围敌人造成伤害";
	STRING17 = "你可以点击右上方的“武器升级”来购买更多装备.\n选择关卡\n\n当你装备多于1种武器\n在屏幕左上方会出现一个武器转换的标识.\n\n将武器转换成火箭发射器.";
	STRING18 = "炸弹一旦碰撞到你就会爆炸.\n你必须射击3次来摧毁它.";
	STRING19 = "找到下个入口\n摧毁所有的黄色小球是开启高墙的关键.";
	STRING20 = "黄色的炸弹人要比黑色的机灵.\n牢记! 黄色的球是开启石墙的关键，但...\n有时你必须消灭所有的敌人，前方才会出现道路";
	STRING21 = "大炮会一直有规律地发射炮弹\n大炮的生命值有5点\n你需要用激光射击5次来摧毁它.";
	STRING22 = "通过完成或重玩各个关卡来获得更多的金钱\n\n购买更好的武器来完成更困难的关卡.";
	STRING23 = "您的好评是对我们莫大的支持\n它能使我们不断的提高游戏质量\n\n您可通过点击“现在评分”来评分或者\n选择“之后再说”不予评分，继续游戏";
	STRING24 = "你准备好了吗";
	STRING25 = "气球炸弹人有保护盾\n只有在盾消失的时候才能攻击的到它\n气球准备发射炮弹时，保护盾会消失片刻.";
	STRING26 = "你可以在任何时间选择使用其它武器\n点击右上角的暂停键\n\n然后选择你想使用的武器.";
	STRING27 = "准备好迎接下一场战争.\n这场战争你需要面对的是会飞的敌人";
	STRING28 = "注意观察敌人的行进\n再决定应该首先击灭哪一个.";
	STRING29 = "绿色恶魔有保护盾\n击中保护盾，不会对它造成伤害.";
	STRING30 = "挑战Boss!!\n\n摧毁敌人已经指日可待\n消灭小Boss进入下一个世界";
	STRING31 = "来会会新世界里的敌人吧\n\n小冰怪的头部是它的弱点, 瞄准它的头射击.";
	STRING32 = "有时你必须\n消灭所有敌人\n门才会打开";
	STRING33 = "快来和会飞的新敌人较量\n\n跳到高处瞄准射击";
	STRING34 = "时机至关重要.\n\n在万事无恙之前千万不要擅自前进";
	STRING35 = "选择好正确的地方落脚\n波浪结束之后 红色的地面会坠落.";
	STRING36 = "寻取防守攻击的最好位置.\n\n摧毁棕色的直升机\n它是开启入口大门的关键.";
	STRING37 = "冰雪守卫是个优秀的保卫者\n选择好时机向它发起突袭\n\n 当敌人数量过多时,\n选择最好的位置来各个击破.";
	STRING38 = "准备好迎接下一个挑战!";
	// The shop and upgrade block starts here, in the same field order as the English table, which
	// makes side-by-side edits easier to match up.
	STRING39 = "物品购买成功！";
	STRING40 = "没有足够的金钱！";
	STRING41 = "购买";
	STRING42 = "（已购）";
	STRING43 = "喷气背包";
	STRING44 = "花费";
	STRING45 = "跳跃在空中时更好控制，\n点击跳跃之后，降低下落速度，提升在空中的加速能力和控制力";
	STRING46 = "额外生命";
	STRING47 = "1条额外生命\n不需要额外花费";
	STRING48 = "升级";
	STRING49 = "等级";
	STRING50 = "+5% 最大能量值";
	STRING51 = "蓄能器";
	STRING52 = "次级蓄能器";
	STRING53 = "花费：";
	STRING54 = "给闲置的次级武器蓄能\n";
	STRING55 = "蓄能: 25% ";
	STRING56 = "从主蓄能器";
	STRING57 = "等级";
	STRING58 = "最大能量值";
	STRING59 = "火箭发射器";
	STRING60 = "射程：5 伤害：2（直接伤害）1（范围伤害）";
	STRING60_1 = "射程：0.4 伤害：1/秒数";
	STRING60_2 = "射程：3 伤害：1";
	STRING61 = "能量/射击 ";
	STRING62 = "蓄能/秒数 ";
	STRING63 = "已装备";
	STRING64 = "喷火器";
	STRING65 = "小型激光枪";
	STRING66 = "分数";
	STRING67 = "取消";
	STRING68 = "槽位1";
	STRING69 = "槽位2";
	STRING69_1 = "槽位";
	STRING70 = "控制：滑动面板";
	STRING71 = "控制：按键";
	STRING72 = "锁定";
	STRING73 = "下一行动";
	STRING74 = "任务失败";
	STRING75 = "额外奖励 (生命值 x 等级):";
	STRING76 = "更换武器会重置能量值";
	STRING77 = "更换\n槽位 1";
	STRING78 = "更换\n槽位 2";
	STRING79 = "未\n购";
	STRING80 = "在\n槽位 1";
	STRING81 = "在\n槽位 2";
	STRING82 = "装备";
	STRING83 = "动作操控：滑动面板";
	STRING84 = "动作操控：按键";
	STRING85 = "声音：关闭";
	STRING86 = "声音: 开启";
	STRING87 = "总共金钱：";
	STRING88 = "必须完成上一个任务来开启";
	STRING89 = "训练\n-------------\n\n机器人星球上的能量之源被恶魔盗走了 失去能量的星球现在一片黯然 现在需要你来找回能量 在行动开始之前，你需要先完成训练";
	STRING90 = "复仇之路\n-------------\n\n 准备好袭击邪恶星球了吗?  找到每个关卡中的通道入口，向遗失的能量之源靠近.";
	STRING91 = "即将到来\n-------------\n\n 已经越来越近了? 即将迎来新世界 新敌人 新武器.";
	STRING92 = "开始";
	STRING93 = "武器";
	STRING94 = "设置";
	STRING95 = "更多游戏";
	STRING96 = "评分";
	STRING97 = "返回";
	STRING98 = "训练";
	STRING99 = "复仇";
	STRING100 = "进攻";
	STRING101 = "开始";
	STRING102_1 = "武器";
	STRING102_2 = "升级";
	STRING103 = "重新开始";
	STRING104 = "继续";
	STRING105 = "主菜单";
	STRING106 = "在通往入口之前必须摧毁10个红色小球";
	STRING107 = "现在评分";
	STRING108 = "之后再说";
	STRING109 = "任务已完成 !";
	STRING110 = "确定要退出游戏吗？";
	STRING111 = "是";
	STRING112 = "否";
	}
	
	/// <summary>
	/// The English table, used for every system language except the three Chinese variants. The \n
	/// breaks and capitalization are part of how each text is laid out.
	/// </summary>
	public virtual void Default () {
	STRING1 = "\nThere are 2 control option, choose from the main menu.\n";
	STRING2 = "But both left/right JUMP button will always be active\n";
	// The three \n splits this into three lines, and the trailing \n adds space before whatever
	// follows.
	STRING3 = "LOWER RIGHT or LEFT AREA is THE PAD for controlling movement\nOnly ONE PAD can be active at the same time\nThe other PAD will be deactivated when one of the PAD is active\n";
	STRING4 = "Click the button below to continue.";
	STRING5 = "Follow instruction to complete movement tutorial\nGo to the portal on the right side!\nUse the LOWER RIGHT or LEFT PAD to move";
	STRING6 = "Go to the portal on the right side!";
	STRING7 = "TIPS: It may be easier if you jump with the button from other side\nEx: Move with left pad and jump with right jump button or the opposite.";
	STRING8 = "Go to the next portal on the left top side\nTouch the top side of the move pad to JUMP.\nAccelerate first before jumping.\n\n";
	STRING9 = "Touch anywhere outside the active MOVING PAD to shoot\nThe top left bar is to display the energy left for shooting.";
	STRING10 = "Continue!";
	STRING11 = "Shoot all the red balls\nTouch the screen at the right direction to shoot the balls\nThe energy bar will be decreased every shoot.";
	STRING12 = "GOOD!\nGo to the last portal to complete the training!";
	STRING13 = "There are 10 red balls\nShoot all of the balls!\nAnd find the portal\nYou can check the status/ score at the top middle screen\nBecareful! Don't crash with the ball.";
	STRING14 = "Start!";
	STRING15 = "The steel walls are moving.\nThey will move away after you've completed the task.\n\nTips: To aim better.\nUse left pad to move when enemies are on the right side.\nand use the right pad to move when enemies are on the left side.";
	STRING16 = "Destroy the 2 red balls behind the wall\nby shooting the rocket to the wall.\nThe rocket will give damage to the surrounding enemies";
	STRING17 = "You can buy more weapon from 'weapon upgrade' button on top right.\nof the level selection\n\nWhen you have been equipped with more than 1 weapon.\nThere will be a switch weapon icon on the top left screen.\n\nTry to switch the weapon to rocket launcher.";
	STRING18 = "The bomb will explode when it hits you.\nYou need to shoot it 3 times to destroy it.";
	STRING19 = "Find the next portal.\nDestroying all yellow balls is the key to open the wall.";
	STRING20 = "Yellow bomb is smarter than black bomb.\nRemember! Yellow ball is the key to open the wall but ...\nSometime you have to destroy all enemies to open the path.";
	STRING21 = "Cannon is firing periodically.\nHealth point of cannon is 5.\nYou need to shoot it 5 times with laser.";
	STRING22 = "Collect more money by completing or re-playing the levels.\n\nBuy better weapons to help you complete the harder levels.";
	STRING23 = "Your good rating is a great support for us.\nIt will help us to improve this game.\n\nYou can go to the 'Rate Now' link or\nchoose 'Not Now' to start playing and not giving the rate now.";
	STRING24 = "Are you ready to Start?";
	STRING25 = "Baloon bomber is protected by shields.\nIt can be damaged only when the shields is off.\n The shield will be off when baloon is going to shoot.";
	STRING26 = "You can always switch your weapon.\nSelect the pause button on top right.\n\nAnd choose weapon to change it anytime.";
	STRING27 = "Prepare yourself for the next battle.\n It is the battle with flying enemies.";
	STRING28 = "Observe the enemy movement and\ndecide which one should be destroyed first.";
	STRING29 = "Green evil is protected by his shield\nThe weapon will not hurt him if it hits the shield.";
	STRING30 = "Meet the BOSS!!\n\nYou are getting closer to destroy the enemies\nDestroy the small boss to enter the next world!";
	STRING31 = "Meet the new and old enemies in the new world.\n\nThe ice monster head is weak, shoot at his head.";
	STRING32 = "Sometime you have to\nkill all the enemies\nto open the gate.";
	STRING33 = "Meet the new flying enemies.\n\nJump to the high ground to aim and shoot them.";
	STRING34 = "Timing is important.\n\nDon't step forward before everything is safe.";
	STRING35 = "Choose the right place to step.\nRed ground will fall after the wave is over.";
	STRING36 = "Find the best position to defend and attack.\n\nDestroy the brown chopper\nIt is the key to open the gate to portal.";
	STRING37 = "Ice soldier is a good deffender.\nChoose the right timing to attack him.\n\n When there are too many enemies,\nFind the best location to destroy them one by one.";
	STRING38 = "Be ready for the next challenge!";
	
	// The shop block begins here. STRING49 and STRING57 hold the same "Level" text but are
	// separate fields, so editing one leaves the other as it was.
	STRING39 = "Item has been purchased!";
	STRING40 = "Not enough money!";
	STRING41 = "Buy";
	STRING42 = "(PURCHASED)";
	STRING43 = "Jet Pack";
	STRING44 = "Cost";
	STRING45 = "Give you better control in air while jumping.\nSlowing down the falling down when jump is pressed and Ability to accelerate/ control in the air";
	STRING46 = "Extra Life";
	STRING47 = "+1 additional life\nwithout additional bonus money";
	STRING48 = "Upgrade";
	STRING49 = "Level";
	STRING50 = "+5% max energy";
	STRING51 = "charger";
	STRING52 = "Secondary Energy Charger";
	STRING53 = "Cost: ";
	STRING54 = "Charging the idle secondary weapon.\n";
	STRING55 = "Charging power: 25% ";
	STRING56 = "from main charger";
	STRING57 = "Level";
	STRING58 = "Max energy:";
	STRING59 = "Rocket Launcher";
	STRING60 = "Range: 5  Damage: 2 (direct), 1 (nearby)";
	STRING60_1 = "\nRange: 0.4  Damage: 1/sec";
	STRING60_2 = "Range: 3  Damage: 1\n";
	STRING61 = "Energy/shoot ";
	STRING62 = "Charging/sec ";
	// STRING63 marks an already equipped weapon, while STRING82 is the action label for equipping
	// one.
	STRING63 = "EQUIPED";
	STRING64 = "Flame Thrower";
	STRING65 = "Small Laser Gun";
	STRING66 = "score";
	STRING67 = "Cancel";
	STRING68 = "Slot 1";
	STRING69 = "Slot 2";
	STRING69_1 = "Slot ";
	STRING70 = "Control: Slide Pad";
	STRING71 = "Control: Buttons";
	STRING72 = "locked";
	STRING73 = "Next ACTION";
	STRING74 = "Mission Failed!";
	STRING75 = "Bonus (health x level):";
	STRING76 = "Changing weapon will reset the energy!";
	STRING77 = "Change\nSlot 1";
	STRING78 = "Change\nSlot 2";
	STRING79 = "Not\nPurchased";
	STRING80 = "In\nSlot 1";
	STRING81 = "In\nSlot 2";
	STRING82 = "Equip";
	STRING83 = "MOVEMENT CONTROL : SLIDEPAD";
	STRING84 = "MOVEMENT CONTROL : BUTTONS";
	STRING85 = "SOUNDS : DISABLED";
	STRING86 = "SOUNDS : ENABLED";
	STRING87 = "Total Money:";
	STRING88 = "(You have to complete the previous task to start)";
	// The long story texts share the header shape title, \n, dashes, \n\n with the Chinese table.
	// Keeping that shape keeps both languages laid out alike.
	STRING89 = "Training\n-------------\n\nThe energy source of Robo Planet has been stolen by Evil. The Robo Planet now is dark without energy.  You need to seize back the energy. But before that, you have to finish the training.";
	STRING90 = "The Revenge\n-------------\n\nAre you ready to attack Evil Planet?  Find and enter the portal in every level to get closer to the stolen energy source.";
	STRING91 = "Coming Soon\n-------------\n\nYou are getting closer?Coming soon, new world, new enemies, and new weapons.";
	STRING92 = "Play";
	STRING93 = "Weapon";
	STRING94 = "Setting";
	STRING95 = "More Games";
	STRING96 = "Rate Me";
	STRING97 = "back";
	STRING98 = "Training";
	STRING99 = "The Revenge";
	STRING100 = "The invasion";
	STRING101 = "Start!";
	STRING102_1 = "Weapon";
	STRING102_2 = "Upgrade";
	STRING103 = "Restart";
	STRING104 = "Resume";
	STRING105 = "Main Menu";
	// Unlike STRING13, which splits the red-ball task over several lines, this is a single-line
	// version of the requirement.
	STRING106 = "Destroy 10 red balls before entering portal to complete!";
	STRING107 = "Rate Now";
	STRING108 = "Not Now";
	STRING109 = "Mission Completed!";
	// STRING110 to STRING112 form the exit question and its two answers. Yes and No are separate
	// fields so each button can take its own label.
	STRING110 = "Do you want to exit ?";
	STRING111 = "Yes";
	STRING112 = "No";
	
}
	
	// Update is called once per frame
	public virtual void Update () {
	}
}
