/*
 * Keeps a UI bar above a character's head. Each frame DoUpdate asks CheckUpdate whether the
 * character is set, active and has moved locally since the last placement. If so, UpdatePos
 * projects the head node to the screen through C2S and lifts the bar. Subclasses may override
 * these steps.
 */
using UnityEngine;

public class UIBarBase : MonoBehaviour {
	protected bool isUpdate = false;
    protected CharacterCtr character;
	public int index;

    [SerializeField]
    protected float top = 100;
    [SerializeField]
    protected float height = 1;

    /// <summary>
    /// Cleared on disable so the next update repositions. NaN equals no position, so a character at
    /// its local origin is placed too.
    /// </summary>
    private static readonly Vector3 unplacedPos = new Vector3(float.NaN, float.NaN, float.NaN);
    private Vector3 lastCharacterPos = unplacedPos;

    protected void Awake()
    {
    }

    protected void Enbale()
    {

    }

    protected void OnDisable()
    {
        lastCharacterPos = unplacedPos;
    }

    protected void Start()
    {
        DoUpdate();
    }

	public virtual void Update()
	{
        DoUpdate();
	}

	public virtual void DoUpdate()
	{
        if(CheckUpdate())
        {
            UpdatePos();
            isUpdate = false;
        }
		
	}

    public virtual bool CheckUpdate()
    {
        isUpdate = false;
        if(character == null || transform == null)
        {
            return isUpdate;
        }
        // Only the character's local position is compared, so moving a parent alone does not
        // reposition the bar.
        if (character.transform.localPosition == lastCharacterPos)
        {
            return isUpdate;
        }
        if (!character.gameObject.activeSelf)
        {
            return isUpdate;
        }
        isUpdate = true;
        return isUpdate;
    }

    public virtual void UpdatePos()
    {
        C2S.WorldToScreenPoint(character.GetNodeTransform(0), transform);

        // Stacks bars by index: with top 100 and height 1, index 3 sits 103 units above the head
        // point.
        transform.localPosition = new Vector2(transform.localPosition.x, transform.localPosition.y + top + (height * index));
        lastCharacterPos = character.transform.localPosition;
    }

    public virtual void SetCharacter(CharacterCtr ctr)
    {
        character = ctr;
    }

    public virtual void SetIndex(int value)
    {
        index = value;
    }
}
