using UnityEngine;
public class LookAt : MonoBehaviour {

    Transform Traget;
    void Start()
    {
       Traget=  TrainController.instance.Scon.engineRb.transform;
    }
	/// <summary>
	/// Re-reads the engine transform each frame while Traget is null or destroyed.
	/// </summary>
	void Update () {
        if (Traget)
        {
            this.transform.LookAt(Traget);
        }
        else
        {
            Traget = TrainController.instance.Scon.engineRb.transform;
        }
	}
}
