// Stand-in for the LySDK sign-in and billing SDK component that GameRoot adds to its GameObject.
// It talks to no store or account service: sign-in answers as a service with no account (a failed
// login), billing always answers unpaid. Only a test's own call to MarkNextPayPaid makes the next
// Pay report a purchase. Answers are raised at once as plain C# events; the game turns them into
// its own events (E_LOGIN_CALLBACK, E_PAY_CALLBACK, E_EXIT_GAME).
using System;
using System.Collections.Generic;
using UnityEngine;

public class LySDK : MonoBehaviour
{
    /// <summary>Channel this build was published on; the stand-in has none, "0".</summary>
    public string channelID = "0";

    /// <summary>Sign-in answer: success, then the account token or the failure reason.</summary>
    public event Action<bool, string> onLogin;

    /// <summary>Billing answer: paid, then the product id.</summary>
    public event Action<bool, string> onPay;

    /// <summary>The player confirmed leaving the game in the SDK's exit dialog.</summary>
    public event Action onExit;

    /// <summary>Products paid for and not yet confirmed by PaySuccess.</summary>
    public readonly List<string> unconsumed = new List<string>();

    /// <summary>Role reports in call order, as "kind:value" (ZalleRoole, EnterGame, RoleLvUp).</summary>
    public readonly List<string> reports = new List<string>();

    private bool _nextPayPaid;

    public void Login()
    {
        if (onLogin != null) onLogin(false, "no account service");
    }

    public void LoginOut()
    {
    }

    /// <summary>
    /// Answers unpaid, unless a test called MarkNextPayPaid before: then this one pay is paid and
    /// the product waits in unconsumed until PaySuccess.
    /// </summary>
    public void Pay(string productId)
    {
        bool paid = _nextPayPaid;
        _nextPayPaid = false;
        if (paid) unconsumed.Add(productId);
        if (onPay != null) onPay(paid, productId);
    }

    /// <summary>Test hook: the next Pay reports a purchase. Nothing in the game calls this.</summary>
    public void MarkNextPayPaid()
    {
        _nextPayPaid = true;
    }

    /// <summary>The game delivered the product: the purchase is consumed. False when none waits.</summary>
    public bool PaySuccess(string productId)
    {
        return unconsumed.Remove(productId);
    }

    /// <summary>Shows no dialog: the exit is confirmed at once.</summary>
    public void ExitGame()
    {
        if (onExit != null) onExit();
    }

    public void ZalleRoole(string value)
    {
        reports.Add("ZalleRoole:" + value);
    }

    public void EnterGame(string value)
    {
        reports.Add("EnterGame:" + value);
    }

    public void RoleLvUp(string value)
    {
        reports.Add("RoleLvUp:" + value);
    }
}
