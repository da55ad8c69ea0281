/*
 * Shows one character model under player at a time. Start hides every child tagged Skin, the
 * Choose buttons switch which fixed child index is visible, and Play loads the City scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuChoosePlayer : MonoBehaviour
{
    public GameObject player;

    Transform[] people;

    // Use this for initialization
    void Start()
    {
        // GetComponentsInChildren includes player's own Transform at index 0, so the fixed indices
        // count it too.
        people = player.GetComponentsInChildren<Transform>();
        for (int i = 0; i < people.Length; i++)
        {
            if (people[i].tag == "Skin")
            {
                people[i].gameObject.SetActive(false);
            }
        }

    }

    public void ChooseMan()
    {
        for (int i = 0; i < people.Length; i++)
        {
            if (people[i].tag == "Skin")
            {
                people[i].gameObject.SetActive(false);
            }

        }


        people[3].gameObject.SetActive(true);
    }

    public void ChooseWoman()
    {
        for (int i = 2; i <= 15; i++)
        {
            people[i].gameObject.SetActive(false);
        }

        people[15].gameObject.SetActive(true);
    }

    public void Play()
    {
        SceneManager.LoadScene("City");
    }
}
