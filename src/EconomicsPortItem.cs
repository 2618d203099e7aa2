/*
 * Shows one port's oil output, money output and contribution as three bars, with the port name on
 * a child label. UpdateData only sets mPortName. Update copies that name to the label on a later
 * frame whenever it differs from the mirrored copy, so the field may also be changed from
 * elsewhere.
 */
using UnityEngine;
using sg;

public class EconomicsPortItem : MonoBehaviour
{
    public InfoProgressBar PortOil;
    public InfoProgressBar PortMoney;
    public InfoProgressBar PortContribute;
    public PackedSprite PortOilIcon;
    public PackedSprite PortMoneyIcon;

    public string mPortName;
    private SpriteText mPortNameLabel;
    /// <summary>
    /// Last name written to the label; comparing against it avoids resetting the label text every
    /// frame.
    /// </summary>
    private string mPortNameMirror;

    void Awake()
    {
        mPortNameLabel = transform.Find("Label").GetComponent<SpriteText>();

        mPortNameLabel.Text = mPortName;
        mPortNameMirror = mPortName;
    }

    // Update is called once per frame
    void Update()
    {
        if (mPortName != mPortNameMirror)
        {
            mPortNameMirror = mPortName;
            mPortNameLabel.Text = mPortName;
        }
    }

    public void UpdateData(Port_Detail port)
    {
        SeaAreaConfig gbc = Singleton<Globals>.Instance.MDataTableManager.GetConfig<SeaAreaConfig>();

        SeaAreaConfig.SeaAreaObject element;
        // If the port ID has no sea-area entry, mPortName keeps its previous value and the label
        // stays as it was.
        if (gbc.GetSeaAreaElement(port.portID, out element) == true)
        {
            mPortName = Singleton<Globals>.Instance.MDataTableManager.GetWordText(element.PortNameID);
        }

        PortOil.SetValue(port.produceOil);
        PortMoney.SetValue(port.produceMoney);
        PortContribute.SetValue(port.contribution);
    }

    public void Hide(bool hide)
    {
        PortOil.Hide(hide);
        PortMoney.Hide(hide);
        PortContribute.Hide(hide);
        mPortNameLabel.Hide(hide);
        PortOilIcon.Hide(hide);
        PortMoneyIcon.Hide(hide);
    }
}
