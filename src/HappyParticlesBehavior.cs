using Assets.GameBase;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class HappyParticlesBehavior : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
        var gm = GameManager.Instance;
	    var lastScore = gm.LevelManager.LastResult;
        if (lastScore == null) return;

	    var ps = GetComponent<ParticleSystem>();
	    switch (lastScore.Trophy.ToLower())
	    {
            case "silver":
	            ps.emissionRate = 15;
	            break;
            case "gold":
	            ps.emissionRate = 20;
	            break;
	    }

	}
}
