/// <summary>
/// The background's bright mask is the same effect as VertexColorDisplace: it drives the
/// displaceMaterial's bright offset (with no displaceScale, only that offset moves).
/// </summary>
public class BrightMask : VertexColorDisplace {
}
