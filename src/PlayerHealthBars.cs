using UnityEngine;


public class PlayerHealthBars : MonoBehaviour
{
    
    /// <summary>
    /// Bar size in pixels: 60 wide and 20 tall.
    /// </summary>
    Vector2 size = new Vector2(60f, 20f);
    int player1Health, player2Health;

    Texture2D HealthBar, HealthContainer;
    Texture2D Player1, Player2;


    Vector2 p1Pos;
    Vector2 p2Pos;



    // Start is called before the first frame update
    void Start()
    {
        // Player one's bar stands at the top left, player two's at the top right.
        p1Pos = new Vector2(10f, 10f);
        p2Pos = new Vector2(Screen.width - size.x - 10f, 10f);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnGUI()
    {
        GUI.BeginGroup(new Rect(p1Pos.x, p1Pos.y, size.x, size.y));

        GUI.Box(new Rect(0f, 0f, size.x, size.y), HealthContainer);
        // The inner group width is the share of 100 health left, so 50 health fills half the bar.
        GUI.BeginGroup(new Rect(0, 0, size.x * player1Health / 100f, size.y));
        GUI.Box(new Rect(0f, 0f, size.x, size.y), HealthBar);
        GUI.EndGroup();

        GUI.EndGroup();

        GUI.BeginGroup(new Rect(p2Pos.x, p2Pos.y, size.x, size.y));

        GUI.Box(new Rect(0f, 0f, size.x, size.y), HealthContainer);
        GUI.BeginGroup(new Rect(0, 0, size.x * player2Health / 100f, size.y));
        GUI.Box(new Rect(0f, 0f, size.x, size.y), HealthBar);
        GUI.EndGroup();

        GUI.EndGroup();
    }

    public void setPlayerHealth(int PlayerNumber, int PlayerHealth) {
        // Any number other than 1 goes to player two.
        if (PlayerNumber == 1) {
            player1Health = PlayerHealth;
        }
        else {
            player2Health = PlayerHealth;
        }
    }
    
    
}
