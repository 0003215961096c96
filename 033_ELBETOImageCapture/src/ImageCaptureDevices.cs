namespace ELBETO.ImageCapture
{
}
