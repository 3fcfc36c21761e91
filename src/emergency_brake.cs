/*
 * Slows the assigned car's forward motion when something enters this trigger. If that thing is not
 * part of this car or the global car, and a small box just ahead of the car's front is occupied,
 * the car's z velocity becomes the intruder's parent z velocity, or zero.
 */
using UnityEngine;

public class emergency_brake : MonoBehaviour
{
    public GameObject racing_car;
    Vector3 postion_car;
    public float z_size;

    void Start()
    {
        // Read only once, so later changes to z_collider are not picked up.
        z_size = racing_car.GetComponent<MobileCarController>().z_collider;
    }

    void Update()
    {
        // After the car is destroyed this test fails, and the brake removes itself.
        if (racing_car)
            postion_car = racing_car.transform.position;
        else
            Destroy(this.gameObject);
    }


    private void OnTriggerEnter(Collider other)
    {

        Debug.Log(other.transform.parent);
        // For example, with z_size 4 the box is centred 3 units ahead of the car's centre.
        if (other.transform.parent != racing_car.transform && other.transform.parent != ApplicationModel.car.transform)
            if (Physics.CheckBox(new Vector3(postion_car.x, 0.7f, postion_car.z + z_size / 2 + 1), new Vector3(0.7f, 0.3f, 0.2f)))
            {
                Vector3 temp_velocity = racing_car.GetComponent<Rigidbody>().velocity;

                // Stays zero when the other collider has no parent Rigidbody, which stops the car.
                float temp = 0;
                if (other.transform.parent && other.transform.parent.gameObject.GetComponent<Rigidbody>())
                {
                    temp = other.transform.parent.gameObject.GetComponent<Rigidbody>().velocity.z;
                }
                temp_velocity.z = temp;

                racing_car.GetComponent<Rigidbody>().velocity = temp_velocity;
            }

    }
}
