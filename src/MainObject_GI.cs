using UnityEngine;





public class AttachToLand_GI : MonoBehaviour {



    RaycastHit hitLand;

    Vector3 landPosition = new Vector3();



    void Awake()

    {

        Invoke("AttachToLand", 0.5f);

        Invoke("AttachToLand", 1.0f);

        Invoke("AttachToLand", 1.5f);

    }

    void AttachToLand()

    {

        if (Physics.Raycast(transform.TransformPoint(Vector3.up * 2500.0f), transform.up * -1.0f, out hitLand, 8500.0f)) {

            if (hitLand.collider.gameObject.CompareTag("Land")) {

                landPosition.x = transform.position.x;

                landPosition.y = hitLand.point.y;

                landPosition.z = transform.position.z;

                transform.position = landPosition;

            }



        }

    }



}
public class Background_GI : MonoBehaviour {



    bool delete_Background;



    void Start()

    {

        Invoke("Delete_Background", 7.0f);

    }

    void Delete_Background()

    {

        delete_Background = true;



        Destroy(gameObject, 15.0f);

    }

    void Update()

    {

        if (delete_Background == true) {

            transform.position = Vector3.Lerp(transform.position, transform.TransformPoint(Vector3.up * -1.0f), Time.deltaTime * 0.065f);

        }

    }



}
