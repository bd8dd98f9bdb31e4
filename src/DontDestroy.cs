/*
 * Keeps the first instance alive across scene loads and destroys any later copy on Awake.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
  private static DontDestroy instance;

  void Awake(){
    if(instance == null){
      instance = this;
      DontDestroyOnLoad(transform.gameObject);
    } else {
      Destroy(gameObject);
    }
  }
}
