/*
 * Holds one game target: its type, two numeric values and whether it is required.
 */
using UnityEngine;

public class GameTargetData {
    public GameTargetType type;
    public int condData;
    public int passData;
    public bool isNecessary = true;//是否是必须的 
    
}
