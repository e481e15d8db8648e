/// <summary>
/// Shared enumerations for game modes, shot states and results, equipment, rewards, statistics,
/// sounds and targets. Enums read from the config files are matched by member name through
/// Enum.Parse, so renaming such a member breaks loading.
/// </summary>
public enum GameMode { mission, classicsolo, rush, challenge, drawPrize, course, recruit, score, singlesolo }

public enum ShootStatus
{
    idle, showSence, selfDrawTurn, selfTurn, drawArrow, aiming, aimTimeOut, shootForecast, shooting,
    moveToBridleCenter, showResult, nextArrow, nextDrawPrepare, nextRound, judgeWhoWin, overTimePrepaer,
    otherTurn, otherIdle, otherDrawArrow, otherAim, otherShooting, otherMoveToBridleCenter, otherShowResult,
    pause, finish, gameOver
}

public enum ShootResult { outBridle, hit, perfect }

public enum GameResult { win, fail, draw }

public enum EquipType { bow = 1, arrow = 2, sight = 3, gear = 4 }

public enum PropType { strength = 1, stability = 2, windResistance = 3, zoomin = 4, drawProficiency = 5, bounds = 6, skill = 7 }

public enum CurrencyType { gold = 0, diamond = 1 }

public enum EquipCharacteristic { none, addArrow, addPoint, addTime, removePowerLimit, stopTarget, improvedStability, moreBulleye }

public enum EquipRecomStatus { invalid = 0, noUse = 1, inUse = 2, expired = 3 }

/// <summary>
/// ReceiveAwards has a case for each of these four members; a new member would need a case there,
/// or its amounts would be ignored.
/// </summary>
public enum AwardType { gold = 1, diamond = 2, strength = 3, ticket = 4 }

public enum AchievementType { playClassic, winClassic, winTotalGold, hitEye, winSteak, winRush }

public enum AchieveStatus { notComplete, completed, received }

public enum TaskType { completeClassic, winGameTimes, shootAtRing, hitEye }

/// <summary>
/// Each name becomes a PlayerPrefs key, stat_ plus the name, so renaming a member would hide its
/// saved count.
/// </summary>
public enum GameStatisticsType { classicRecord, classicWin, classicWinGold, hitEyeCounts, winSteak, rushWin, timeWinGold, signCount, videoCount, passTraining, perfectCount }

public enum SoundEvent
{
    clickBtn, arrowShot, missTarget, finish, failfinish, heartbeat, ready, go, cutdown,
    borderFlyIn, borderFlyOut, classicCupCollect, hitError, compeleteOnmeMission
}

public enum BorderShowMode { flyFromTop, scaleUp }

public enum LayerIndex { equipShop }

public enum SDKEventType { viewAdvForDoubleArchieve }

public enum TextureIndex { selfHead, oppentHead }

public enum AiBehavior { normal, winWithProvocation, winWithProvocationAhead, loseGiveUp }

/// <summary>
/// gift and bottlePlat make GameSenceInitor load the gift group or the bottle group instead of the
/// plain target; rush always creates its target with none.
/// </summary>
public enum TargetType { none = 0, horizontal = 1, vertical = 2, circle = 3, gift = 4, bottlePlat = 5 }

public enum TargetArrayType { regular, random }

public enum IndicateType { regular, random }

public enum GiftTargetType { red = 1, green = 2, blue = 3 }

public enum BottleTargetType { green = 1, brown = 2, blue = 3 }

public enum GamePropType { bullseye, nowind, zoomin }

// score: reach passData points; hitGift: hit passData gifts of colour condData (0 = any colour).
public enum GameTargetType { score, hitGift }
