/*
 * Test ball that reacts to gestures by recolouring, stepping, following the touch and scaling. Its
 * starting colour, position and scale are recorded once in Awake, and OnPlay restores them
 * whenever play begins.
 */
using UnityEngine;

public class TestBalls : MonoBehaviour
{
    Material my_mat;
    Color originColor;
    Vector3 originPosition;
    Vector3 originScale;
    int index = 0;

    Color[] colors = new Color[] {Color.red, Color.black, Color.blue, Color.yellow, Color.magenta, Color.green, Color.gray};

    void Awake()
    {
        // Renderer.material gives this renderer its own material instance, so recolouring does not
        // change other objects sharing the asset.
        my_mat = GetComponent<MeshRenderer>().material;
        originColor = my_mat.color;
        originPosition = transform.position;
        originScale = transform.localScale;
        GameManager.instance.GamePlayed += OnPlay;
    }

    void OnPlay()
    {
        my_mat.color = originColor;
        transform.position = originPosition;
        transform.localScale = originScale;
    }

    public void ChangeColor()
    {
        // index wraps after the last of the seven colours, so 6 goes to 7 and then back to 0 and
        // the cycle repeats.
        my_mat.color = colors[index];

        index++;
        if(index >= colors.Length)
        {
            index = 0;
        }
        AudioManager.instance.Play("SFX_Tap", false);
    }

    public void OnSwipe(int index)
    {        
        // The int is cast to the directions enum so the handler can take a plain integer. Values
        // outside the four named cases leave the ball where it is.
        switch((InputManager.Directions) index)
        {
            case InputManager.Directions.Up:
                transform.position += Vector3.up;
                break;
            case InputManager.Directions.Down:
                transform.position += Vector3.down;
                break;
            case InputManager.Directions.Left:
                transform.position += Vector3.left;
                break;
            case InputManager.Directions.Right:
                transform.position += Vector3.right;
                break;
            default:
                break;
        }   
    }

    public void OnDrag()
    {
        transform.position = Camera.main.ScreenToWorldPoint(InputManager.instance.CurrentTouchPosition);
    }

    public void OnPinch(float deltaZoom)
    {  
        // Multiplying by Time.deltaTime scales by deltaZoom units per second rather than per call.
        transform.localScale += new Vector3(deltaZoom, deltaZoom, deltaZoom) * Time.deltaTime;
    }
}
