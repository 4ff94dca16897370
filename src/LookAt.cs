using UnityEngine;
public class LookAt : MonoBehaviour {

    Transform Target;
    void Start()
    {
       Target=  TrainController.instance.Scon.engineRb.transform;
    }
	/// <summary>
	/// Re-reads the engine transform each frame while Target is null or destroyed.
	/// </summary>
	void Update () {
        if (Target)
        {
            this.transform.LookAt(Target);
        }
        else
        {
            Target = TrainController.instance.Scon.engineRb.transform;
        }
	}
}
