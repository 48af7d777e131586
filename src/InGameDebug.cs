using UnityEngine;
using UniRx;

public class InGameDebug : MonoBehaviour
{
    private void Awake()
    {
#if UNITY_EDITOR
        var oneButton = new GUIDefaultSize(0, 0, 30, 30);

        InGameGUIGenerator.Instance.Generate("-1", () => { InGameProcessor.IsInputAutoMode = !InGameProcessor.IsInputAutoMode; }, oneButton);

        InGameGUIGenerator.Instance.Generate("Fast", () => { TimeController.Instance.SpeedChange(true); }, oneButton);
        InGameGUIGenerator.Instance.Generate("Slow", () => { TimeController.Instance.SpeedChange(false); }, oneButton);

        var changeBackRotation = new GUIDefaultSize(900, 0, 30, 30);
        InGameGUIGenerator.Instance.Generate("Rot-", () =>
        {
            var trn = GameObject.FindWithTag("CarryBall").GetComponent<CarryBallController>().transform;
            trn.eulerAngles = new Vector3(trn.eulerAngles.x, 180, trn.eulerAngles.z);
        }, changeBackRotation);
        InGameGUIGenerator.Instance.Generate("Rot+", () =>
        {
            var trn = GameObject.FindWithTag("CarryBall").GetComponent<CarryBallController>().transform;
            trn.eulerAngles = new Vector3(trn.eulerAngles.x, 0, trn.eulerAngles.z);
        }, changeBackRotation);
#endif
    }
}
