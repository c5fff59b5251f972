/*
 * Animates a dropped coin or gem along a random three-point arc and makes it clickable once the
 * arc ends. When picked up, by click or by the timed call five seconds after Start, it credits its
 * value. Start creates waypoint objects that Update passes to iTween.PutOnPath. AnimatePickup
 * fades the coin and credits GameController according to CoinType. RemoveLabel destroys those
 * waypoints and the coin, so it needs Start to have run first.
 */
using UnityEngine;

public class CoinAnimator : MonoBehaviour {

	public Transform WayPointHolder;
	public UISprite CoinSprite;
	public UILabel ValueGrantedLabel;

	public BoxCollider CoinButtonBoxColider;
	public TweenPosition GoldGrantedLabelPositionTween;
	public TweenScale GoldGrantedLabelScaleTween;
	public TweenAlpha GoldGrantedLabelAlphaTween;
	public TweenAlpha CoinAlphaTween;
	public double CoinValue;

	public bool iSInfinityToken;

	public CoinType CoinType;
	public int HeroNumber;

	Transform[] transformArray;
	Vector3[] waypointArray = new Vector3 [3];
	float currentPathCompletion;
	float percentCompletePerSecond = 1.5f;
	bool pickedUp;
	bool colliderEnabled;

	// Use this for initialization
	void Start () 
	{
		float xTarget = Random.Range(-0.3f, 0.3f);
		// The points are start, peak and landing, and the peak x is half the landing x. Example:
		// xTarget 0.2 gives x offsets within ±0.1, then 0.1, then 0.2, with y near 0, then
		// 0.4–0.5, then −0.5 to −0.65.
		waypointArray = new[] {new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f),0f),
								new Vector3(xTarget / 2f, Random.Range(0.4f, 0.5f),0f),		// trajectory
								new Vector3(xTarget, Random.Range(-0.5f, -0.65f),0f)}; 			//Animated downwards a little

		// Only x is shifted to the coin's world position; the y values are used as world
		// coordinates unchanged.
		for(int i = 0; i < waypointArray.Length; i++)
		{
			waypointArray[i].x += this.transform.position.x;
		}

		transformArray = new Transform[waypointArray.Length];
		for(int i = 0; i < waypointArray.Length; i++)
		{
			GameObject go = new GameObject("waypoint" + i);
			go.transform.position = waypointArray[i];
			go.transform.parent = WayPointHolder;
			transformArray[i] = go.transform;
		}

		CoinSprite.flip = Random.Range(0, 2) == 1 ? UIBasicSprite.Flip.Horizontally : UIBasicSprite.Flip.Nothing;

		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		builder.Append("+");
		builder.Append(CoinValue.MegaFormat());
		ValueGrantedLabel.text = builder.ToString();

		Invoke("AnimatePickup", 5);
	}

	public void ManualPickup()
	{
		SoundController.PlayClip(SoundController.Instance.GoldPickupClip);
		AnimatePickup();
	}

	void AnimatePickup()
	{
		// The flag stops a second credit when a click and the timed Invoke both reach this method.
		if (!pickedUp)
		{	
			pickedUp = true;
			CoinButtonBoxColider.enabled = false;
			CoinAlphaTween.PlayForward();

			if (GameController.Instance.AllowCoinLabels)
			{
				GoldGrantedLabelAlphaTween.PlayForward();
				GoldGrantedLabelPositionTween.PlayForward();
				GoldGrantedLabelScaleTween.PlayForward();
			}
			switch(CoinType) {
				case CoinType.GOLD_COIN:
					GameController.Instance.UpdateGold(CoinValue);
					break;
				case CoinType.PLATINUM_COIN:
					GameController.Instance.UpdateGold(CoinValue);
					break;
				case CoinType.INFINITY_TOKEN:
					SoundController.PlayClip(SoundController.Instance.InfinityTokenClip);
					GameController.Instance.UpdateInfinityTokens(0, CoinValue);
					break;
				case CoinType.INFINITY_GEM:
					SoundController.PlayClip(SoundController.Instance.InfinityTokenClip);
					// The gem count is truncated from double to int.
					GameController.Instance.UpdateInfinityGems((int)CoinValue, HeroNumber);
					break;
			}
		}
	}

	public void RemoveLabel()
	{
		for(int i = 0; i < transformArray.Length; i++)
		{
			Destroy(transformArray[i].gameObject);
		}
		Destroy(gameObject);
	}

	void Update()
	{
		// At 1.5 per second the arc takes about two-thirds of a second, and the collider is
		// switched on once, after it ends.
		if(currentPathCompletion < 1)
		{
			currentPathCompletion += percentCompletePerSecond * Time.deltaTime;
			iTween.PutOnPath(gameObject, transformArray, currentPathCompletion);
		}
		else if(!colliderEnabled)
		{
			colliderEnabled = true;
			CoinButtonBoxColider.enabled = true;
		}
	}
}
