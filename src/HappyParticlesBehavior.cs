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
        // The result's ScoreManager went with the flight scene; only a missing result stops here.
        if ((object)lastScore == null) return;

	    var ps = GetComponent<ParticleSystem>();
	    // Only silver and gold change the rate; any other trophy keeps the rate set on the
	    // particle system.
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
