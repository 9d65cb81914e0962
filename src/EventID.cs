/*
 * Integer event identifiers in numeric groups: session and game-flow events from 2000, window open
 * and close at 3000 and 3001, and game and UI values below. The session system raises the linked,
 * close, offline, timeout and receive ids.
 */
using UnityEngine;

public static class EventID
{
    //session相关
    public static readonly int E_SESSION_LINKED = 2000;      //已连接(参数：是否成功连接)
    public static readonly int E_SESSION_CLOSE = 2001;       //会话关闭(参数：是否是手动关闭)
    public static readonly int E_SESSION_OFFINE = 2002;      //会话断线
    public static readonly int E_SESSION_TIMEOUT = 2003;     //会话超时
    public static readonly int E_SESSION_RECV = 2004;       //接收数据
    public static readonly int E_LOGIN_CALLBACK = 2005;
    public static readonly int E_PAY_CALLBACK = 2006;
    public static readonly int E_EXIT_GAME = 2007;
    public static readonly int E_WIN_OPEN = 3000;
    public static readonly int E_WIN_CLOSE = 3001;
    public static readonly int E_GAME_FS_CHANGE = 1;      //免费游戏次数发送改变

    //游戏UI相关
    public static readonly int E_PROGRESS_VALUE = 1000;  //ProgressBar界面用 进度值 传递 
}
