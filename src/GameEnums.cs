namespace RevengeoftheBall
{
    /// <summary>
    /// The five enemy kinds. The gameplay screen pools ten of each, in this order.
    /// </summary>
    enum ENEMYTYPE
    {
        ENEMY_00,
        ENEMY_01,
        ENEMY_02,
        ENEMY_03,
        ENEMY_04,
    }

    /// <summary>
    /// How Enemy_Object.move drives an enemy.
    /// </summary>
    enum MOVETYPE
    {
        MOVE_BOUNCE,
        MOVE_EXIT,
        MOVE_TRACKROTATE,
        MOVE_TRACKVERT,
        MOVE_TRACKSPIN,
        MOVE_STOP,
    }

    /// <summary>
    /// ATTACK_YES asks the gameplay screen to fire a bullet for the enemy.
    /// </summary>
    enum ATTACKSTATE
    {
        ATTACK_NO,
        ATTACK_YES,
    }

    enum GAMESTATE
    {
        PLAYING,
        GAMEOVER,
    }
}
