using UnityEngine;

public class MyUnitySingleton : MonoBehaviour  {

  //  ---->  static means it is shared
  static MyUnitySingleton instance = null;

  // ---> this allows us to access instance as a property
  // ---> This simply allows any other file to easily access MyUnitySingleton.Instance
  public static MyUnitySingleton Instance 
  {
    // ---> The 'getter'
    get
    {
      return instance;
    }
  }
  
  // ---> ensures only ONE of these exist.
  void Awake () 
  {
    if (instance != null && instance != this)
    {
      Destroy(gameObject);
      return;
    }
    instance = this;
    DontDestroyOnLoad(gameObject);
  }
  
}
