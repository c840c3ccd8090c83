/*
 * Drives a screen fade Animator through two opposing bools: FadeIn sets fadeToBlack and FadeOut
 * sets fadeToOpaque, each clearing the other first.
 */
using UnityEngine;

using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

    public class transitionManager : MonoBehaviour
    {
        public Animator anim;
    public void FadeIn(){
      anim.SetBool("fadeToOpaque", false);
      anim.SetBool("fadeToBlack", true);
    }

    public void FadeOut(){
      anim.SetBool("fadeToBlack", false);
      anim.SetBool("fadeToOpaque", true);
    }
    }
