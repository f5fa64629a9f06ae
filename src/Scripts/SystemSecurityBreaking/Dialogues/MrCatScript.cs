/*
 * A left click outside scanner mode that hits this cat's own collider starts the meow coroutine
 * and plays Gato_Miau; StopCatAnim disables the component, ending those clicks, while
 * StartCatFinalAnim still works.
 */
using UnityEngine;

public class MrCatScript : MonoBehaviour {

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && !PlayerScript.ScannerMode)
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider && hit.collider.gameObject == gameObject)
            {
                Manager._EventManager.StartGatoMiauCorroutine();
                GetComponent<Animator>().Play("Gato_Miau");
            }
        }
    }

    public void StopCatAnim()
    {
        enabled = false;
    }

    public void StartCatFinalAnim()
    {
        GetComponent<Animator>().Play("Gato_Final");
    }
}
