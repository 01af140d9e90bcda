using UnityEngine;

public class ExplosionForce2D : MonoBehaviour
{
	private Vector3 explosionPlace;
	private float Power = 15.0f;
    private float Radius = 10.0f;
	
	void Start()
	{
	}

    // 2D FORCE
    public static void AddExplosionForce (Rigidbody2D body, float expForce, Vector3 expPosition, float expRadius)
	{
            var dir = (body.transform.position - expPosition);
            float calc = 1 - (dir.magnitude / expRadius);
            if (calc <= 0) {
                calc = 0;
            }
            body.AddForce (dir.normalized * expForce * calc);
	}

    void OnTriggerEnter2D(Collider2D col)
	{
        if (col.CompareTag("ExplosionForce"))
		{
            explosionPlace = col.transform.position;
            AddExplosionForce (this.GetComponent<Rigidbody2D>(), Power*100, explosionPlace, Radius);
        }
    }
}
