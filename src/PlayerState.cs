/*
 * Wallet setup progress after login, implicitly numbered 0 to 3.
 */
using UnityEngine;

public enum PlayerState
{
    UnLogin = 0,
	LoginAndUnSet,//登录过游戏但没有设置钱包
	LoginSetAndUnOpen,		//钱包设置密码但还没有打开
	LginSetOpen
}

public enum PoolType
{
    T0=0,
    T1,
    T2,
    T3
}
