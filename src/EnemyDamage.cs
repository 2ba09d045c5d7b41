/*
 * Dents a vehicle's meshes when it is hit hard enough and can restore them gradually, and briefly
 * lowers Rigidbody mass when it collides with an object tagged Player. Start records the original
 * vertices of the chosen mesh filters. OnCollisionEnter pushes vertices near each contact point
 * inward and clears sleep. Update then, while repairNow is set, blends those vertices back toward
 * the saved copies each frame until every one is within 0.002 units, after which it sets sleep and
 * clears repairNow. The struct array and deformableMeshFilters are parallel, so entry i of one
 * always belongs to entry i of the other.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyDamage : MonoBehaviour
{
	/// <summary>
	/// Wraps the untouched vertex array of one mesh, stored at the same index as its filter in
	/// deformableMeshFilters.
	/// </summary>
	private struct originalMeshVerts
	{
		public Vector3[] meshVerts;
	}

	/// <summary>
	/// Repair stops once every vertex is closer than this to its original position.
	/// </summary>
	private float minimumVertDistanceForDamagedMesh = 0.002f;
	/// <summary>
	/// Collisions with relative speed below 5 are ignored entirely, including the mass changes.
	/// </summary>
	private float minimumCollisionForce = 5f;
	/// <summary>
	/// Divided by 50 before use, so the default of 1 scales the impact vector by 0.02.
	/// </summary>
	public float damageMultiplier = 1.0f;
	public float damageRadius = 0.5f; //0.5
	/// <summary>
	/// Divided by 500, so the default gives a random jitter of length 0.002 per pushed vertex.
	/// </summary>
	public float randomizeVertices = 1.0f;
	/// <summary>
	/// Largest distance a vertex may move from its original position; a value of 0 or less turns
	/// the cap off.
	/// </summary>
	public float maximumDamage = 0.5f; //0.5
	public bool useDamage = false;
	/// <summary>
	/// If left empty in the inspector, DamageInit fills it automatically.
	/// </summary>
	public MeshFilter[] deformableMeshFilters;

	/// <summary>
	/// Identity rotation, so the multiplication in DeformMesh leaves the offset unchanged.
	/// </summary>
	private Quaternion rot = Quaternion.identity;

	[HideInInspector]
	public bool sleep =true;
	private Vector3 localVector;
	private originalMeshVerts[] originalMeshData;

	public bool repairNow = false;
	public bool SelfMassReduce;
	public Transform FrontLeftWheelTransform;
	public Transform FrontRightWheelTransform;
	public Transform RearLeftWheelTransform;
	public Transform RearRightWheelTransform;

	GameObject player;

	/// <summary>
	/// Original vertices are captured only when useDamage is on at Start; the null checks in Damage
	/// and OnCollisionEnter capture them later otherwise.
	/// </summary>
	void Start ()
	{
		if(useDamage)
		DamageInit();
	}
	
	void Update ()
	{
		if(useDamage)
		Damage();
	}

	void DamageInit()
	{
		// Automatic collection skips meshes under any of the four wheel transforms and objects
		// tagged Health, so the wheels never dent.
		if (deformableMeshFilters.Length == 0)
		{
			MeshFilter[] allDeformableMeshFilters = this.GetComponentsInChildren<MeshFilter>();
			List<MeshFilter> meshFilters = new List<MeshFilter>();
			foreach ( MeshFilter mf in allDeformableMeshFilters )
			{				 				
				if( !mf.transform.IsChildOf(FrontLeftWheelTransform) && !mf.transform.IsChildOf(FrontRightWheelTransform) && mf != null &&
				   !mf.transform.IsChildOf(RearLeftWheelTransform) && !mf.transform.IsChildOf(RearRightWheelTransform)&& mf.gameObject.tag !="Health")
				{

					meshFilters.Add(mf);

				}
			}
			deformableMeshFilters = meshFilters.ToArray ();
		}
		LoadOriginalMeshData ();
	}

	void LoadOriginalMeshData()
	{
		originalMeshData = new originalMeshVerts[deformableMeshFilters.Length];
		
		for (int i = 0; i < deformableMeshFilters.Length; i++)
		{
			// Reading MeshFilter.mesh gives the filter its own mesh instance, so dents do not
			// spread to other objects that share the asset. A filter without a mesh leaves its
			// entry's meshVerts null.
			if (deformableMeshFilters[i].mesh)
			{
				originalMeshData[i].meshVerts = deformableMeshFilters[i].mesh.vertices;
			}
		}
	}

	/// <summary>
	/// Each frame, every vertex moves Time.deltaTime*2 of its remaining gap toward the original. At
	/// 60 fps this is about 0.033, so a 0.1 gap becomes about 0.0967 after one frame, and the
	/// process repeats until all gaps fall under 0.002.
	/// </summary>
	void Damage()
	{
		if (sleep == false && repairNow == true)
		{
			// Assumes the repair is finished; any vertex still too far sets sleep back to false.
			sleep = true;
			for (int i = 0; i < deformableMeshFilters.Length; i++)
			{		
				Vector3[] vertsTemp = deformableMeshFilters[i].mesh.vertices;
				
				if (originalMeshData == null)
				{
					// Fix for prefabs
					LoadOriginalMeshData();
				}

				for (int j = 0; j < vertsTemp.Length; j++)
				{
					vertsTemp[j] = vertsTemp[j] + ((originalMeshData[i].meshVerts[j] - vertsTemp[j]) * (Time.deltaTime * 2));
					if (((originalMeshData[i].meshVerts[j] - vertsTemp[j]).magnitude >= minimumVertDistanceForDamagedMesh))
					{
						sleep = false;
					}
				}

				deformableMeshFilters[i].mesh.vertices = vertsTemp;
				deformableMeshFilters[i].mesh.RecalculateNormals();
				deformableMeshFilters[i].mesh.RecalculateBounds();
				

				
			}
			
			if(sleep == true)
			{
				repairNow = false;
			}
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		// Requires at least one contact point, since contacts[0] is read below.
		if (collision.contacts.Length < 1 || collision.relativeVelocity.magnitude < minimumCollisionForce)
			return;


        // When this object is named Truck, its own speed must exceed 5, and the coroutine lowers
        // the player's mass unless SelfMassReduce is already true.
        if (collision.gameObject.tag == "Player" && gameObject.name == "Truck")
        {
            player = collision.gameObject;
            if (gameObject.GetComponent<Rigidbody>().velocity.magnitude > minimumCollisionForce)
            {
                // Stopping earlier coroutines restarts the 2.1 second window, so repeated hits
                // keep the mass low.
                StopAllCoroutines();
                StartCoroutine(Reduce_Wait_ForInstance());
               
            }
        }

        else if (collision.gameObject.tag == "Player" && gameObject.name != "Truck")
        {
            // For any other name, the flag makes the coroutine lower this object's own mass, but
            // only when the impact exceeds 25.
            SelfMassReduce = true;
            if (collision.relativeVelocity.magnitude > minimumCollisionForce + 20)
            {
                StopAllCoroutines();
                StartCoroutine(Reduce_Wait_ForInstance());

            }
        }


        if (useDamage)
        {
            Vector3 dir = collision.relativeVelocity;
            // Scales the impact by 1 minus |dot(up, normal)|. A contact normal equal to the
            // vehicle's up axis gives a factor of 0 and no dent, while a side hit gives a factor
            // near 1.
            dir *= 1 - Mathf.Abs(Vector3.Dot(transform.up, collision.contacts[0].normal));
            float cos = Mathf.Abs(Vector3.Dot(collision.contacts[0].normal, dir.normalized));
            if ((dir.magnitude * cos) >= minimumCollisionForce)
            {
                sleep = false;
                // Converts the push to local space, so with damageMultiplier 1 a world impact of
                // 10 becomes a local push of 0.2.
                localVector = transform.InverseTransformDirection(dir) * (damageMultiplier / 50);

                if (originalMeshData == null)
                {
                    // Fix for prefabs
                    LoadOriginalMeshData();
                }

                for (int index = 0; index < deformableMeshFilters.Length; index++)
                {
                    // Null entries are skipped, so a destroyed child does not stop the remaining
                    // meshes from deforming.
                    if (deformableMeshFilters[index] != null)
                        DeformMesh(deformableMeshFilters[index].mesh, originalMeshData[index].meshVerts, collision, cos, deformableMeshFilters[index].transform, rot);
                    
                }

                
               

            }
        }
	}

    

    /// <summary>
    /// Clears SelfMassReduce on entry, so the next run takes the player branch unless a later
    /// collision sets the flag again.
    /// </summary>
    IEnumerator Reduce_Wait_ForInstance()
    {
        


        if (SelfMassReduce)
        {
            SelfMassReduce = false;
            gameObject.GetComponent<Rigidbody>().mass = 200f;
            yield return new WaitForSeconds(2.1f);
            gameObject.GetComponent<Rigidbody>().mass = 1350f;
        }
        else
        {
            // Uses the player stored by the Truck branch of OnCollisionEnter.
            player.GetComponent<Rigidbody>().mass = 300;
            yield return new WaitForSeconds(2.1f);
            player.GetComponent<Rigidbody>().mass = 1350;
        }
      
    }

	/// <summary>
	/// For each contact, vertices within damageRadius move by localVector scaled linearly by
	/// closeness. With radius 0.5, a vertex 0.2 away gets (0.5-0.2)/0.5 = 0.6 of the push times
	/// cos, plus jitter. The result is then clamped to maximumDamage from the original position.
	/// </summary>
	void DeformMesh(Mesh mesh, Vector3[] originalMesh, Collision collision, float cos, Transform meshTransform, Quaternion rot)
	{
		Vector3[] vertices = mesh.vertices;
		
		foreach (ContactPoint cp in collision.contacts)
		{
			// The contact point is converted into the mesh's own space so it can be compared with
			// raw vertex positions.
			Vector3 point = meshTransform.InverseTransformPoint(cp.point);
			
			for (int i = 0; i < vertices.Length; i++)
			{
				if ((point - vertices[i]).magnitude < damageRadius)
				{
					vertices[i] += (rot) * ((((localVector * (damageRadius - (point - vertices[i]).magnitude)) / damageRadius) * cos) + (UnityEngine.Random.onUnitSphere * (randomizeVertices/500)));
					if(maximumDamage > 0)
					{
						if((vertices[i] - originalMesh[i]).magnitude > maximumDamage)
						{
							vertices[i] = originalMesh[i] + ((vertices[i] - originalMesh[i]).normalized * maximumDamage);
						}
					}
				}
			}
		}
		// Only bounds are recalculated here, while the repair path in Damage also recalculates
		// normals.
		mesh.vertices = vertices;
		mesh.RecalculateBounds();
	}

    /// <summary>
    /// Disables the Animator, enables both RCC controllers, then deactivates and reactivates the
    /// object so its components run OnDisable and OnEnable again.
    /// </summary>
    public void Trun_offAnimator()
    {

        gameObject.GetComponent<Animator>().enabled = false;
        gameObject.GetComponent<RCC_AICarController>().enabled = true;
        gameObject.GetComponent<RCC_CarControllerV3>().enabled = true;
        gameObject.SetActive(false);
        gameObject.SetActive(true);


    }

}
