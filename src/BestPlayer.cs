/*
 * Each frame, finds the LifePointsCount with the most Points and shows its index as the winner, or
 * a draw when the top score is shared or nobody is above zero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BestPlayer : MonoBehaviour
{
    public List<LifePointsCount> managers;
    public Text text;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        int best = 0;
        int winner = -1;
        foreach(LifePointsCount lpm in managers)
        {
            if (lpm.Points > best)
            {
                best = lpm.Points;
                winner = lpm.index;
            }
            else if (lpm.Points == best)
            {
                // A tie with the current best clears the winner, but a later higher score sets it
                // again; for example, points 3, 3, 4 name the third manager.
                winner = -1;
            }

        }

        if (winner != -1)
        {
            text.text = "Player " + winner + " win !";
        }
        else
        {
            text.text = "Draw !";
        }
    }
}
