/*
 * Shakes this object's local position. A coroutine started in Start picks random X and Y values
 * from the two configured ranges, keeps the current local Z, waits delay seconds plus one frame,
 * and repeats while the component runs.
 */
using System.Collections;
using UnityEngine;

    public class monologueshaker : MonoBehaviour
    {
        public GameObject text;
        private bool textShaking;
        private float posX;
        private float posZ;

        public float delay;
        public float posX_value1;
        public float posX_value2;
        
        [Space]

        public float posZ_value1;
        public float posZ_value2;
    void Start()
    {
        text = gameObject;
        textShaking = true;
        StartCoroutine(shakeTheText());
    }

    public IEnumerator shakeTheText(){
        while (textShaking == true){
           posX = Random.Range(posX_value1, posX_value2);
           posZ = Random.Range(posZ_value1, posZ_value2);
           // posZ goes into the Y axis; only local z is kept from the old position.
           text.transform.localPosition = new Vector3(posX, posZ, text.transform.localPosition.z);
           yield return new WaitForSeconds (delay);
            yield return null;
        }
        yield return null;
    }
    }
