/*
 * Carries the level engine's Rigidbody, which Host sets and TrainController reaches through Scon.
 */
using UnityEngine;

public class SplineController : MonoBehaviour
{
    public Rigidbody engineRb;
}
