using UnityEngine;

/// <summary>
/// A named Animator parameter or state. Id is the hash the Animator uses for the name.
/// </summary>
public class AnimationParameter
{
    private string name;
    private int id;

    public string Name
    {
        get { return name; }
        set
        {
            name = value;
            id = Animator.StringToHash(value);
        }
    }

    public int Id
    {
        get { return id; }
    }

    public static implicit operator AnimationParameter(string name)
    {
        return new AnimationParameter { Name = name };
    }

    public override string ToString()
    {
        return name;
    }
}
