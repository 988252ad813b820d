/*
 * Marks a ship as player or computer controlled; SpiderPlayer keeps it in typeOfShip.
 */
using System;

[Serializable]
public enum genre
{
    PLAYER,
    
    CPU,
}
