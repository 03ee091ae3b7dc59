/*
 * Integer indices 8 through 17 named after Unity layers, from Ground to EnemyBase. They are plain
 * static fields rather than constants, so code can reassign them.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class Layer
    {
        public Layer()
        {

        }

        public static int Ground = 8;
        public static int Wall = 9;
        public static int Player = 10;
        public static int Enemy = 11;
        public static int PassThrough = 12;
        public static int PlayerProjectile = 13;
        public static int OpponentProjectile = 14;
        public static int AllProjectile = 15;
        public static int PlayerBase = 16;
        public static int EnemyBase = 17;
    }
}
