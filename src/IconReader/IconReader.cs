// RunWithArgumentsForm.cs names this namespace in a using line; nothing of it is used yet.
namespace WellaFen.RennoVik.IconReader
{
}
