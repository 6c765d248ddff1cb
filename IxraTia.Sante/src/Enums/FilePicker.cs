/*
 * Sources a file can be picked from: camera, gallery or files.
 */
namespace IxraTia.Sante.Enums
{
    public enum FilePicker
    {
        camera,
        gallery,
        files
    }
}
