/*
 * Declares a class with no members of its own, inheriting everything from Singleton<GetGameInfo>.
 */
using System;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

public class GetGameInfo : Singleton<GetGameInfo> {
}
