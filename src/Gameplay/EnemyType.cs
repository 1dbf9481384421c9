/*
 * Declares three int-backed enumerations for enemies: their kinds, their ways of moving and their
 * states, each with members starting at 0.
 */
namespace GameStateManagement.Gameplay
{
    /// <summary>
    /// Every member has an explicit value, running without gaps from 0 to 40, so reordering the
    /// list keeps each number, but editing an assigned value changes what any int cast maps to.
    /// </summary>
    public enum EnemyType
    {
        Normal = 0,
        Time_Freezer = 1,
        Shooter = 2,
        Bullet = 3,
        Block = 4,
        Dropper = 5,
        Drillable = 6,
        Drill = 7,
        FloorCeilingClinger = 8,
        Spike = 9,
        SpikeFallingBreakable = 10,
        SpikeFallingBreakableBits = 11,
        BossEye = 12,
        Bits = 13,
        Talker = 14,
        Fire = 15,
        Freezer = 16,
        Invisible_Flipper = 17,
        Fireball_Shooter_Left = 18,
        Fireball_Shooter_Right = 19,
        Fireball_Left = 20,
        Fireball_Right = 21,
        Ice = 22,
        Rock_Walker = 23,
        Jumpy_Spike_Guy = 24,
        Shrinker_Grower = 25,
        Right_Water_Spawn = 26,
        Left_Water_Spawn = 27,
        Smoke = 28,
        Heart = 29,
        Gravity_Womp_Up = 30,
        Gravity_Womp_Down = 31,
        Gravity_Womp_Left = 32,
        Gravity_Womp_Right = 33,
        BossFireBallLeft = 34,
        BossFireBallRight = 35,
        Boss3Eye = 36,
        LeftHand = 37,
        RightHand = 38,
        Foot = 39,
        Boss = 40
    }
    /// <summary>
    /// No values are assigned here, so members take 0 through 4 in declaration order, and inserting
    /// a member shifts every later number.
    /// </summary>
    public enum EnemyMoveType
    {
        Stationary,
        Walker,
        Jumper,
        Flyer,
        noMove
    }
    /// <summary>
    /// Explicitly numbered 0 to 19; this numbering is separate from EnemyType, even though both
    /// have a Normal member equal to 0.
    /// </summary>
    public enum EnemyState
    {
        Normal = 0,
        Angry = 1,
        Afraid = 2,
        Thrown = 3,
        Frozen_In_Time = 4,
        Shooting = 5,
        Reloading = 6,
        Stunned = 7,
        Hurt = 8,
        UpsideDown = 9,
        EyeHurt = 10,
        Watching = 11,
        Not_Watching = 12,
        Frozen = 13,
        Bounce = 14,
        Attacking_Down = 15,
        Moving_Up = 16,
        Foot_Hurt = 17,
        Moving_Left_and_Right = 18,
        Prepping_For_Attack = 19
    }
}
