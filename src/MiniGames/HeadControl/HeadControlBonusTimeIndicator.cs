/*
 * Shows the bonus time panel. On hc show bn ind it writes the points per hit, starts looping pulse
 * tweens on the count text and the overlay, and activates both. hc hide bn ind kills the tweens
 * and deactivates the panel and overlay. While bonus time runs, Update shrinks the bar mask width
 * with the timer.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace MiniGames.HeadControl {
	public class HeadControlBonusTimeIndicator : MonoBehaviour {

		const string BonusTimePointsFormat = "<color=#000000><size=17>x</size></color>{0}";

		[SerializeField] HeadControlGameplayData gameplayData;
		[SerializeField] SpriteRenderer overlay;

		Text chainCount;
		RectTransform barMask;
		Vector2 barMaskOriginalSize;
		Sequence chainCountSequence;
		Sequence overlaySequence;

		//
		// METHODS
		//

		void Awake(){
			FindChildren();
			AddMessengerListeners();
			// Reset records the bar's full size before Hide, so later widths scale from it.
			Reset();
			Hide();
		}

		void FindChildren(){
			// Needs children named BonusTimeChainCount and
			// BonusTimeBarBackground/BonusTimeBarMask.
			chainCount = transform.FindChild("BonusTimeChainCount").gameObject.GetComponent<Text>();
			barMask = transform.FindChild("BonusTimeBarBackground").FindChild("BonusTimeBarMask").gameObject.GetComponent<RectTransform>();
		}

		void AddMessengerListeners(){
			Messenger.AddListener("hc show bn ind", Show);
			Messenger.AddListener("hc hide bn ind", Hide);
			Messenger.AddListener("hc displ bon pots", DisplayBonusTimePoints);
		}

		void DisplayBonusTimePoints(){
			chainCount.text = string.Format(BonusTimePointsFormat, gameplayData.PointsPerHit);
		}

		void StartChainCountAnimation(){
			chainCount.rectTransform.localScale = new Vector3(0.93f, 0.9f, 0.9f);
			chainCountSequence = DOTween.Sequence();
			chainCountSequence.Append(chainCount.rectTransform.DOScale(1.07f, 0.25f).SetEase(Ease.InOutSine));
			chainCountSequence.Append(chainCount.rectTransform.DOScale(0.93f, 0.25f).SetEase(Ease.InOutSine));
			// A loop count of -1 loops forever, and Yoyo plays the grow and shrink steps back and
			// forth.
			chainCountSequence.SetLoops(-1, LoopType.Yoyo);
		}

		void KillChainCountAnimation(){
			// The sequence is null until the first Show, as when Hide runs from Awake.
			if(chainCountSequence != null){
				chainCountSequence.Kill();
			}
		}

		void StartOverlayAnimation(){
			overlaySequence = DOTween.Sequence();
			// Pulses the overlay between 75% alpha and opaque white.
			overlaySequence.Append(overlay.DOColor(new Color(1f, 1f, 1f, 0.75f), 0.25f).SetEase(Ease.InOutSine));
			overlaySequence.Append(overlay.DOColor(Color.white, 0.25f).SetEase(Ease.InOutSine));
			overlaySequence.SetLoops(-1, LoopType.Yoyo);
		}

		void KillOverlayAnimation(){
			if(overlaySequence != null){
				overlaySequence.Kill();
			}
		}

		void Update(){
			if(gameplayData.OnBonusTime){
				// The width is the original width times the remaining fraction, so a 300-wide bar
				// with an ElapsedFactor of 0.25 gives 225.
				barMask.sizeDelta = new Vector2(barMaskOriginalSize.x * (1f - gameplayData.BonusTimer.ElapsedFactor), barMaskOriginalSize.y);
			}
		}
		
		void Show(){
			DisplayBonusTimePoints();
			StartChainCountAnimation();
			StartOverlayAnimation();
			gameObject.SetActive(true);
			overlay.gameObject.SetActive(true);
		}

		void Hide(){
			KillChainCountAnimation();
			KillOverlayAnimation();
			gameObject.SetActive(false);
			overlay.gameObject.SetActive(false);
		}

		void Reset(){
			barMaskOriginalSize = barMask.sizeDelta;
		}
	}
}
