/*
 * A player level-up row whose fields, including every number, are kept as strings and must be
 * parsed before use.
 */
using UnityEngine;

// 玩家升级信息
public struct PlayUpdateData
{
    public string Level;
    public string NeedExp;
	public string gold;
	public string diamond;
	public string pineapple;
	public string strawberry;
	public string banana;
	public string watermelon;
};
