/*
 * An empty screen type that adds nothing to UIScreen.
 */
using Entitas;
using UnityEngine;
using MoreMountains.NiceVibrations;
using UnityEngine.UI;
using DG.Tweening;
using Alsanor.Tracking;
using TMPro;
using I2.Loc;

public class CurrencyResourceHUDController : UIScreen
{

}
