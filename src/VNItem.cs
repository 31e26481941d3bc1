/// <summary>
/// One item of a VN script: a line, a question, a sound.
/// </summary>
public class VNItem
{
}
