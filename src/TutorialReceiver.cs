/*
 * Holds one event, ShowPopupEvent, and a set of parameterless methods that each raise it with a
 * fixed popup number, so listeners pick the popup by that integer alone. The tutorial command
 * classes call these methods. The receiver shows no UI itself and keeps no state beyond the
 * event's subscribers.
 */
using System;
using UnityEngine;

public class TutorialReceiver : MonoBehaviour {

    /// <summary>
    /// The int is the only payload, so a listener has to map numbers to popups. The numbers raised
    /// here run from 0 to 56, and 5 and 55 are never raised.
    /// </summary>
    public event Action<int> ShowPopupEvent; // показать поппап -- число это номер поппапа

    public void ShowStoryMode()
    {
        // Every method tests for null first, because raising an event with no subscribers throws a
        // NullReferenceException. With no listeners, the call does nothing.
        if (ShowPopupEvent != null)
            ShowPopupEvent(0);
    }
    public void ShowSurvivalMode()
    {
        // Raises 1, the same number as ShowTap, so a listener cannot tell these two calls apart.
        if (ShowPopupEvent != null)
            ShowPopupEvent(1);
    }

    public void ShowTap()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(1);
    }

    public void ShowSwipe()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(2);
    }

    public void ShowCapture()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(3);
    }

    public void ShowDodge()
    {
        // Raises 47, the same number Dino raises.
        if (ShowPopupEvent != null)
            ShowPopupEvent(47);
    }


    //  воины

    public void Swordsman()
    {
        // The unit popups start here at 6 and mostly rise by one per method, with the exceptions
        // noted below.
        if (ShowPopupEvent != null)
            ShowPopupEvent(6);
    }

    public void Pistoler()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(7);
    }

    public void Wolf()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(8);
    }

    public void Rider()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(9);
    }

    public void TNTMan()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(10);
    }

    public void LightTank()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(11);
    }

    public void BomberPlane()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(12);
    }

    public void Copter()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(13);
    }

    public void Missle()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(14);
    }

    public void Bee()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(15);
    }

    public void Trindun()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(16);
    }

    public void Trindun2()
    {
        // Raises 4, filling a gap below the unit range rather than following Trindun's 16.
        if (ShowPopupEvent != null)
            ShowPopupEvent(4);
    }

    public void MagicBot()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(17);
    }

    public void Rifleman()
    {
        // Numbers jump from 17 to 21 here, because 18 to 20 are raised by Covers, Defenses and
        // Stones at the end.
        if (ShowPopupEvent != null)
            ShowPopupEvent(21);
    }

    public void HeavyTank()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(22);
    }

    public void HeavyCopter()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(23);
    }

    public void Zeppelin()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(24);
    }

    public void Cow()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(25);
    }

    public void SpaceShip()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(26);
    }

    public void Piranha()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(27);
    }

    public void MeteoriteSmall()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(28);
    }

    public void MeteoriteMedium()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(29);
    }

    public void MeteoriteBig()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(30);
    }

    public void Submarine()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(31);
    }

    public void SubmarineBoss()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(32);
    }

    public void SpacePistoler()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(33);
    }

    public void SpaceSwordsman()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(34);
    }

    public void SpaceRifleman()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(35);
    }

    public void SpaceTntMan()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(36);
    }

    public void SmallShip()
    {
        // SmallShip and BigShip take 38 and 39, while SpaceZeppelin below takes 37.
        if (ShowPopupEvent != null)
            ShowPopupEvent(38);
    }

    public void BigShip()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(39);
    }

    public void SpaceZeppelin()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(37);
    }

    public void WaterSwordsman()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(40);
    }

    public void WaterPistoler()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(41);
    }

    public void WaterRifleman()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(42);
    }

    public void WaterTNTMan()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(43);
    }

    public void SpaceMissle()
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(44);
    }

    public void Biker() // БАЙКЕР
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(45);
    }

    public void Sniper() // СНАЙПЕР
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(46);
    }

    public void Dino() // ДИНОЗАВР
    {
        // Raises 47, the same number ShowDodge raises.
        if (ShowPopupEvent != null)
            ShowPopupEvent(47);
    }

    public void MeteoriteBoss() // Метеорит Босс
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(48);
    }

    public void Katyusha() // Катюша
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(49);
    }

    public void PygmyGod() // PygmyGod
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(50);
    }

    public void Pygmy() // Pygmy
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(51);
    }

    public void Crab() // Crab
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(52);
    }

    public void Tesla() // Tesla
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(53);
    }

    public void SmallCrab() // SmallCrab
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(54);
    }

    public void PygmyDemon() // PygmyDemon
    {
        // Raises 56, and no method here raises 55.
        if (ShowPopupEvent != null)
            ShowPopupEvent(56);
    }

    public void Covers() // Covers
    {
        // Covers, Defenses and Stones take 18 to 20 in reverse order of their position here.
        if (ShowPopupEvent != null)
            ShowPopupEvent(18);
    }

    public void Defenses() // Defenses
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(19);
    }

    public void Stones() // Stones
    {
        if (ShowPopupEvent != null)
            ShowPopupEvent(20);
    }
}
