using System;
namespace GameStateManagement.Gameplay
{
    /// <summary>
    /// Members carry no explicit values, so the number in each comment holds only while this order
    /// stays as it is.
    /// </summary>
    public enum CollisionType
    {
        Passable,        //Collision Type 0
        Impassable,      //Collision Type 1
        Platform,        //Collision Type 2
        Enemy,           //Collision Type 3
        No_Collision,    //Collision Type 4
        Impassable_To_Player_And_Enemies, //Collsion type 5
        SwitchLevels, //6
        Empty //7
    }
}
