/*
 * An empty script, added by the scene to the Enemy object.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {

}
