using UnityEngine;

/// <summary>
/// Moves two sections upward together. Flip puts one section at the other's tail so the shaft
/// appears endless.
/// </summary>
public class elevatorHost : MonoBehaviour
{
    // ====================
    // this whole script is unnecessary, it is just a spinning dream in the seamless rabbit-hole of a game, a route that no longer goes anywhere 

    public GameObject section1;
    public GameObject section1_tail;

    public GameObject section2;
    public GameObject section2_tail;

    public float velocity;
    public bool flipped;
    // ====================

    // Start is called before the first frame update
    void Start()
    {
        GameObject.Find("receiver").GetComponent<MeshRenderer>().enabled = false;

        // These lookups need scene objects named "section1" and "section2", and each must have its
        // tail as child 0.
        section1 = GameObject.Find("section1").gameObject;
        section1_tail = section1.transform.GetChild(0).gameObject;

        section2 = GameObject.Find("section2").gameObject;
        section2_tail = section2.transform.GetChild(0).gameObject;

        Flip();
    }

    // Update is called once per frame
    void Update()
    {
        section1.transform.position += Vector3.up * Time.deltaTime * velocity;
        section2.transform.position += Vector3.up * Time.deltaTime * velocity;
    }

    /// <summary>
    /// Each call alternates which section jumps to the other's tail, leapfrogging them.
    /// </summary>
    public void Flip()
    {
        if(flipped)
        {
            section2.transform.position = section1_tail.transform.position;
            flipped = false;
        }
        else
        {
            section1.transform.position = section2_tail.transform.position;
            flipped = true;
        }
        
    }
}
