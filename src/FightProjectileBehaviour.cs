/*
 * Moves a projectile image in a straight line across its parent's local space over a set duration,
 * then hides it. Start caches the first six children as the images, in a fixed order. move_from_to
 * sets the path, duration and visible image, and Update interpolates the position each frame until
 * the time runs out.
 */
using UnityEngine;

public class FightProjectileBehaviour : MonoBehaviour
{
     GameObject MagicMissileImage;
     GameObject LightningImage;
     GameObject ArrowImage;
     GameObject FireImage;
     GameObject ColdImage;
     GameObject PoisonDartImage;
     /// <summary>
     /// is_active gates Update; lerpTime is the flight duration in seconds and currentLerpTime the
     /// time elapsed so far.
     /// </summary>
     bool is_active;
     float lerpTime;
     float currentLerpTime;
     Vector3 startPos;
     Vector3 endPos;


     public void force_specific_Unitylocalpos(float x, float y)
     {
          this.transform.localPosition = new Vector3(x,y,this.transform.localPosition.z);
     }

     /// <summary>
     /// speed is the duration, not a rate; z stays as it is, and an unknown appearance shows the
     /// magic missile image.
     /// </summary>
     public void move_from_to (Vector3 startV, Vector3 endV, string appearance, float speed, bool rotate)
     {
          startPos = new Vector3(startV.x,startV.y,this.transform.localPosition.z);
          endPos = new Vector3(endV.x,endV.y,this.transform.localPosition.z);
          currentLerpTime = 0.0f;
          lerpTime = speed;

          GameObject currentimage;
          if (appearance.Equals("arrow"))
          {
               currentimage= ArrowImage;
          }
          else if (appearance.Equals("lightning"))
          {
               currentimage= LightningImage;
          }
          else if (appearance.Equals("fire"))
          {
               currentimage= FireImage;
          }
          else if (appearance.Equals("cold"))
          {
               currentimage= ColdImage;
          }
          else if (appearance.Equals("poisondart"))
          {
               currentimage= PoisonDartImage;
          }
          else
          {
               currentimage = MagicMissileImage;
          }

          currentimage.SetActive(true);
          this.transform.localPosition = startPos;

          if(rotate==true)
          {
               // Angle of the path in degrees, for example (0,0) to (1,1) gives 45.
               float angle = Mathf.Atan2((endV.y - startV.y), endV.x - startV.x);

               float deg = (180 / Mathf.PI) * angle;
               currentimage.transform.rotation = Quaternion.Euler(0, 0, deg);
          }

          is_active = true;
     }


     void hide_all()
     {
          MagicMissileImage.SetActive(false);
          LightningImage.SetActive(false);
          ArrowImage.SetActive(false);
          FireImage.SetActive(false);
          ColdImage.SetActive(false);
          PoisonDartImage.SetActive(false);
     }

     void Start()
     {
          // Child order must match these six images.
          MagicMissileImage = this.transform.GetChild(0).gameObject;
          LightningImage = this.transform.GetChild(1).gameObject;
          ArrowImage = this.transform.GetChild(2).gameObject;
          FireImage = this.transform.GetChild(3).gameObject;
          ColdImage = this.transform.GetChild(4).gameObject;
          PoisonDartImage = this.transform.GetChild(5).gameObject;
          is_active=false;
     }

     // Update is called once per frame
     void Update()
     {
          if(is_active)
          {

               currentLerpTime += Time.deltaTime;
               // Clamping makes the last frame land exactly on endPos before all images hide.
               if (currentLerpTime > lerpTime)
               {
                    currentLerpTime = lerpTime;
                    is_active=false;
                    hide_all();
               }

               float perc = currentLerpTime / lerpTime;
               this.transform.localPosition = Vector3.Lerp(startPos, endPos, perc);
          }
     }
}
