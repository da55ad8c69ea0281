/*
 * Turns horizontal mouse drags into a snapping carousel of UI items. posx is the strip's offset.
 * While the button is held it follows the pointer, and every frame SmoothDamp pulls it toward the
 * nearest multiple of separacion, clamped between 0 and -(players.Length - 1) * separacion. The
 * selected index and shown name come from that offset, and each item is placed and scaled by its
 * distance from the screen centre.
 */
using UnityEngine;
using UnityEngine.UI;

public class Marquesina : MonoBehaviour
{
    public Transform[] players;
    public float ox = 170;
    public float oy = 230;
    public float separacion = 300;
    public float minPorcent = 40;
    public float distance = 200;
    public float posx;
    public GameObject itemSelected;
    public int selected = -1;
    public int TotalEnPantalla = 3;
    public string itemSelectedString = string.Empty;
    public Text nameToUI;
    public string[] names;
    private float porcent;
    private float speed;
    public float speedmenu = 0.25f;
    private float lx = -999;

    void Start()
    {
        // Both operands are integers, so the spacing is truncated: a 1000-pixel screen with 3
        // items gives 333.
        separacion = Screen.width / TotalEnPantalla;

        posx = PlayerPrefs.GetInt("player_selected") * -separacion;

    }

    // Update is called once per frame
    void Update()
    {
        separacion = Screen.width / TotalEnPantalla;
        if (Input.GetMouseButton(0))
        {
            // -999 marks that no drag is in progress. The grab offset is taken only on the first
            // held frame, so the strip keeps its position relative to the pointer.
            if (lx == -999)
            {
                lx = Input.mousePosition.x - posx;
            }

            float move = Input.mousePosition.x - lx;
            Mathf.Clamp(move, -3, 3);
            posx = move;



        }
        else
        {
            lx = -999;
        }

        posx = Mathf.SmoothDamp(posx, (Mathf.Round(posx / separacion) * separacion), ref speed, speedmenu);

        //limite x
        if (posx < -(players.Length - 1) * separacion)
        {
            posx = -(players.Length - 1) * separacion;
        }

        if (posx > 0)
        {
            posx = 0;
        }


        selected = (int)Mathf.Abs(Mathf.Round(posx / separacion));

        if (selected >= 0 && selected < players.Length)
        {
            itemSelected = players[selected].gameObject;

            itemSelectedString = players[selected].gameObject.name;

        }

        if (nameToUI != null)
        {

            if (names.Length > 0)
            {
                nameToUI.text = names[selected];
            }
            else
            {
                nameToUI.text = itemSelectedString;
            }

        }

        for (int i = 0; i < players.Length; i++)
        {
            porcent = minPorcent;
            float dist = posx + i * separacion;


            players[i].transform.position = new Vector3(dist + Screen.width / 2, players[i].transform.position.y, players[i].transform.position.z);

            dist = Mathf.Abs(dist);
            RectTransform rect = players[i].GetComponent<RectTransform>();

            if (dist > distance)
            {
                porcent = minPorcent;
            }
            else
            {
                // Scale rises linearly from minPorcent at the distance edge to 100 at the centre.
                // With 40 and 200, an item 50 pixels off gets 40 + 0.3 * 150 = 85 percent, or
                // 144.5 by 195.5.
                float alpha = (100 - porcent) / distance;
                porcent += alpha * (distance - dist);
            }

            rect.sizeDelta = new Vector2(ox * (porcent / 100), oy * (porcent / 100));
        }
    }

}
