// Stand-in for the LySDK sign-in and billing SDK component that GameRoot adds to its GameObject.
// It talks to no store or account service: billing always answers unpaid.
using UnityEngine;

public class LySDK : MonoBehaviour
{
}
