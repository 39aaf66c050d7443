using UnityEngine;
using UnityEngine.SceneManagement;

public class MissionEnding_GI : MonoBehaviour
{	
    //Время до загрузки следующего уровня
    float timeEnding = 0;   //время активности - изменяется скриптом
    float waitEnding = 5f;  //время до перехода - настраиваемое


    //===============================================================
    // Update is called once per frame
    void Update () {

        //Отсчет времени конца эпизода
        timeEnding = timeEnding + Time.deltaTime;
        
        if(timeEnding > waitEnding){
            timeEnding = 0;
            waitEnding = 60;    //чтобы больше не загружался

            //Переход в главное меню
            SceneManager.LoadScene("MainMenu_GI");
        }
        
    }


}
