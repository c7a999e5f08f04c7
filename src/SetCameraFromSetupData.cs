/*
 * As an action, points the first CameraManager found at SetupData's main or navigation camera
 * area, as chosen by Type; other Type values do nothing.
 */
using jp.valrovelstudios.notificationcenter;
using UnityEngine;

public class SetCameraFromSetupData : ActionEvent
{
    public SetupData Data;
    public SetupDataCameraType Type;

    public override void OnEvent()
    {
        if (Type == SetupDataCameraType.CameraTargetMain)
        {
            FindObjectOfType<CameraManager>().SetTarget(Data.CameraTargetMain);
        }
        else if (Type == SetupDataCameraType.Navigation)
        {
            FindObjectOfType<CameraManager>().SetTarget(Data.NavigationOverlay);
        }
    }
}
