using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Answers "start countdown": after the delay it shows 3, 2 and 1 for a second each, hides, then
/// calls the callback, which starts play.
/// </summary>
public class Countdown : MonoBehaviour {

	Text label;

	void Awake(){
		label = GetComponent<Text>();
		label.enabled = false;
		Messenger.AddListener<Action, float>("start countdown", StartCountdown);
	}

	void StartCountdown(Action onFinish, float delay){
		Sequence countdown = DOTween.Sequence();
		countdown.AppendInterval(delay);
		for(int i = 3; i > 0; i--){
			string number = i.ToString();
			countdown.AppendCallback(() => {
				label.enabled = true;
				label.text = number;
			});
			countdown.AppendInterval(1f);
		}
		countdown.AppendCallback(() => {
			label.enabled = false;
			onFinish();
		});
	}
}
