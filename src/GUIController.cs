/*
 * Draws an immediate-mode panel with ten buttons. Each click destroys every active object tagged
 * "Finish" and spawns the matching prefab from ListaPrefInst at the world origin. The new model is
 * tagged "Finish" so the next click removes it, and Rotate is added so it spins. After the frame
 * ends, only the newest model remains among the tagged objects.
 */
using UnityEngine;

public class GUIController : MonoBehaviour {

   // Variabili locali

    public GameObject[] ListaPrefInst;
    /// <summary>
    /// Scratch array that each click refills with the current "Finish" objects.
    /// </summary>
    GameObject[] ListPrefab;
  
    // Funzione Start
    void Start () {

       
    }


    void Update () {
      
	}

    /// <summary>
    /// OnGUI can run several times per frame, but GUI.Button returns true only for the click event
    /// itself, so each click spawns one model.
    /// </summary>
    void OnGUI()
    {

        // The box spans y 10 to 350. Buttons start at y 40 and step by 30, so the tenth sits at y
        // 310 and ends at 330.
        GUI.Box(new Rect(10, 10, 100, 340), "Modelli");
        // Button n (1 to 10) uses ListaPrefInst[n - 1], so ten prefabs are needed; clicking a
        // button whose index is past the array's end throws.
        if (GUI.Button(new Rect(20, 40, 80, 20), "Modello 1"))
        {

            // The search runs before the new model is tagged, so this same click never finds the
            // model created below.
            ListPrefab = GameObject.FindGameObjectsWithTag("Finish");

            for (int i = 0; i < ListPrefab.Length; i++)
            {
                // Destroy takes effect at the end of the frame, so the old and new models coexist
                // until then.
                Destroy(ListPrefab[i]);
            }
            // Placed at the origin with no rotation, whatever transform the prefab root has.
            GameObject model = Instantiate(ListaPrefInst[0], Vector3.zero, Quaternion.identity) as GameObject;
            model.tag = "Finish";
            model.AddComponent<Rotate>();

        }

        if (GUI.Button(new Rect(20, 70, 80, 20), "Modello 2"))
        {

            ListPrefab = GameObject.FindGameObjectsWithTag("Finish");

            for (int i = 0; i < ListPrefab.Length; i++)
            {
                Destroy(ListPrefab[i]);
            }
            GameObject model = Instantiate(ListaPrefInst[1], Vector3.zero, Quaternion.identity) as GameObject;
            model.tag = "Finish";
            model.AddComponent<Rotate>();

        }

        if (GUI.Button(new Rect(20, 100, 80, 20), "Modello 3"))
        {

            ListPrefab = GameObject.FindGameObjectsWithTag("Finish");

            for (int i = 0; i < ListPrefab.Length; i++)
            {
                Destroy(ListPrefab[i]);
            }
            GameObject model = Instantiate(ListaPrefInst[2], Vector3.zero, Quaternion.identity) as GameObject;
            model.tag = "Finish";
            model.AddComponent<Rotate>();

        }

        if (GUI.Button(new Rect(20, 130, 80, 20), "Modello 4"))
        {

            ListPrefab = GameObject.FindGameObjectsWithTag("Finish");

            for (int i = 0; i < ListPrefab.Length; i++)
            {
                Destroy(ListPrefab[i]);
            }
            GameObject model = Instantiate(ListaPrefInst[3], Vector3.zero, Quaternion.identity) as GameObject;
            model.tag = "Finish";
            model.AddComponent<Rotate>();

        }

        if (GUI.Button(new Rect(20, 160, 80, 20), "Modello 5"))
        {

            ListPrefab = GameObject.FindGameObjectsWithTag("Finish");

            for (int i = 0; i < ListPrefab.Length; i++)
            {
                Destroy(ListPrefab[i]);
            }
            GameObject model = Instantiate(ListaPrefInst[4], Vector3.zero, Quaternion.identity) as GameObject;
            model.tag = "Finish";
            model.AddComponent<Rotate>();

        }

        if (GUI.Button(new Rect(20, 190, 80, 20), "Modello 6"))
        {

            ListPrefab = GameObject.FindGameObjectsWithTag("Finish");

            for (int i = 0; i < ListPrefab.Length; i++)
            {
                Destroy(ListPrefab[i]);
            }
            GameObject model = Instantiate(ListaPrefInst[5], Vector3.zero, Quaternion.identity) as GameObject;
            model.tag = "Finish";
            model.AddComponent<Rotate>();

        }

        if (GUI.Button(new Rect(20, 220, 80, 20), "Modello 7"))
        {

            ListPrefab = GameObject.FindGameObjectsWithTag("Finish");

            for (int i = 0; i < ListPrefab.Length; i++)
            {
                Destroy(ListPrefab[i]);
            }
            GameObject model = Instantiate(ListaPrefInst[6], Vector3.zero, Quaternion.identity) as GameObject;
            model.tag = "Finish";
            model.AddComponent<Rotate>();

        }

        if (GUI.Button(new Rect(20, 250, 80, 20), "Modello 8"))
        {

            ListPrefab = GameObject.FindGameObjectsWithTag("Finish");

            for (int i = 0; i < ListPrefab.Length; i++)
            {
                Destroy(ListPrefab[i]);
            }
            GameObject model = Instantiate(ListaPrefInst[7], Vector3.zero, Quaternion.identity) as GameObject;
            model.tag = "Finish";
            model.AddComponent<Rotate>();

        }

        if (GUI.Button(new Rect(20, 280, 80, 20), "Modello 9"))
        {

            ListPrefab = GameObject.FindGameObjectsWithTag("Finish");

            for (int i = 0; i < ListPrefab.Length; i++)
            {
                Destroy(ListPrefab[i]);
            }
            GameObject model = Instantiate(ListaPrefInst[8], Vector3.zero, Quaternion.identity) as GameObject;
            model.tag = "Finish";
            model.AddComponent<Rotate>();

        }

        // The last button repeats the same pattern with index 9.
        if (GUI.Button(new Rect(20, 310, 80, 20), "Modello 10"))
        {

            ListPrefab = GameObject.FindGameObjectsWithTag("Finish");

            for (int i = 0; i < ListPrefab.Length; i++)
            {
                Destroy(ListPrefab[i]);
            }
            GameObject model = Instantiate(ListaPrefInst[9], Vector3.zero, Quaternion.identity) as GameObject;
            model.tag = "Finish";
            model.AddComponent<Rotate>();

        }



    }
}
