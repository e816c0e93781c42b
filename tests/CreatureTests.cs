/*
 * Drives the dinosaur handler, the radar and the move stick through the scene and checks their
 * state. Get_DinoScript points a handler at one kind, and after that its fields and calls pass
 * through to that kind's actions component, so a test must pick the kind before reading or
 * writing. The radar and stick tests rely on the scene's camera looking along a yaw of 30 degrees.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CreatureTests : GameTest
{
    [Fact]
    public void HandlerPicksTheKindsActionsReportsAndDrivesIt()
    {
        DinoHandler ptero = Get<DinoHandler>("Dino_Pterano");
        // The argument picks the kind by index, and 1 is the pterano, matching the order of names
        // in the next test.
        Run("call Dino_Pterano Get_DinoScript 1");
        Assert.Equal(GameManager.DINO_IDX.PTERANO, ptero.m_iDinoType);
        Assert.Equal(1, ptero.m_iLevel);
        Assert.Equal(9f, ptero.m_fAttackRange);
        Assert.Equal(new Vector3(0f, 3f, 0f), ptero.m_vAlarmPos);

        // One second with a rightward direction switches the action to RUN, yet the flyer does not
        // move along x.
        Run("call Dino_Pterano Set_MoveDirection 1,0 true", "tick 1");
        Assert.Equal((int)GameManager.ACTION_IDX.RUN, ptero.m_iActionIdx);
        Assert.Equal(0f, ptero.transform.position.x, 3);
        Assert.Equal(100f, ptero.myDistance, 2);
        Assert.False(ptero.isBiting);

        Run("call Dino_Pterano Set_ThisAction 3 false");
        Assert.True(ptero.isBiting);
    }

    [Fact]
    public void HandlerForwardsToEachOfTheFourKinds()
    {
        string[] names = { "Dino_Raptor", "Dino_Pterano", "Dino_Mosa", "Dino_Dodo" };
        for (int i = 0; i < 4; i++)
        {
            DinoHandler handler = Get<DinoHandler>(names[i]);
            CreatureActions actions = Get<CreatureActions>(names[i]);
            // Kind i gets 100 + 50 * i hit points, which gives 100, 150, 200 and 250 in the order
            // of names.
            Run("call " + names[i] + " Get_DinoScript " + i);

            Assert.Equal(100f + 50f * i, handler.m_fHP);
            Assert.Equal(actions.transform.GetChild(0).position, handler.headPosition);
            // Each value is written through the handler, and the asserts below read it back on the
            // actions component as well as on the handler.
            handler.m_fHP = 7f;
            handler.isAlive = false;
            handler.isCaught = true;
            handler.isFight = true;
            Assert.Equal(7f, actions.m_fHP);
            Assert.False(actions.isAlive);
            Assert.True(actions.isCaught && actions.isFight && handler.isCaught && handler.isFight && !handler.isAlive);
            Assert.False(handler.isPanic);

            // A zero direction leaves the kind idle, and an attack then sets the biting flag.
            handler.Set_MoveDirection(Vector2.zero, true);
            Assert.Equal(GameManager.ACTION_IDX.IDLE, actions.m_iActionIndex);
            handler.Set_ThisAction((int)GameManager.ACTION_IDX.ATTACK, false);
            Assert.True(handler.isBiting);
        }
    }

    [Fact]
    public void RadarTurnsWithCameraAndPlayerAndPlacesMarkers()
    {
        Run("active \"" + GAME + "Panel_Sensor/Radar\" 1");
        Find("Player").transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        Run("tick 0.2");
        // The camera looks along a yaw of 30 degrees, the player along 90.
        Assert.Equal(330f, Find(GAME + "Panel_Sensor/Radar").transform.localRotation.eulerAngles.z, 2);
        Assert.Equal(270f, Find(GAME + "Panel_Sensor/Radar/Img_Vision").transform.localRotation.eulerAngles.z, 2);

        // The marker's position is the given offset scaled by 0.67, so 30 and 15 become 20.1 and
        // 10.05; the marker is parented to the radar and shows the kind's face.
        RectTransform marker = DinoSensorCtrl.create_DinoImage(GameManager.DINO_IDX.RAPTOR, 30f, 15f);
        Assert.Equal(Find(GAME + "Panel_Sensor/Radar").transform, marker.parent);
        Assert.Equal(20.1f, marker.localPosition.x, 3);
        Assert.Equal(10.05f, marker.localPosition.y, 3);
        Assert.Equal("Face_RAPTOR", marker.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void MoveStickSteersThePlayerOnlyInPlay()
    {
        const string STICK = "call \"UI Canvas/Page_InGame/Img_MoveStick\" ";
        Transform player = Find("Player").transform;
        // Before play starts the stick is ignored, so the player stays at the origin.
        Run(STICK + "OnPointerDown -200,-50", "tick 0.5", STICK + "OnPointerUp -200,-50");
        Assert.Equal(Vector3.zero, player.position);

        GameManager.Set_GameState(GameManager.GAME_STATE.PLAY);
        // Straight up on the stick is the camera's heading, a yaw of 30 degrees.
        Run(STICK + "OnPointerDown -200,-50", "tick 1", STICK + "OnPointerUp -200,-50", "tick 1");
        // After a second held and a second released, the player stands 5 units along yaw 30: 5 sin
        // 30 = 2.5 on x and 5 cos 30 = 4.33 on z, and faces that way.
        Assert.Equal(2.5f, player.position.x, 2);
        Assert.Equal(4.33f, player.position.z, 2);
        Assert.Equal(30f, PlayerManager.pData.myRotation.eulerAngles.y, 2);
    }
}
