/*
 * Each frame adds points for objects orbiting the player and shows points and energy. Points is
 * static, so it outlives this component, and GameOverHandler resets it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    public Text UIBox; //creates a new text to append the score to 
    public static float points = 0;
    private int satellites; 
    addToOrbit player;
    public Energy energy;
    
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<addToOrbit>();
        energy = player.GetComponent<Energy>();
    }
    
    // Update is called once per frame
    void Update()
    {
        UpdatePoints();
        if(player != null)
            UIBox.text = "Points: " + points.ToString("F0") + "\nEnergy: " + energy.energy.ToString("F0");
    }
    
    /// <summary>
    /// Gains 10 points per second per orbit, so 3 orbits over a 0.5 second frame add 15.
    /// </summary>
    void UpdatePoints()
    {
        if(player != null)
            points += 10 * Time.deltaTime * player.orbits;
    }
}
