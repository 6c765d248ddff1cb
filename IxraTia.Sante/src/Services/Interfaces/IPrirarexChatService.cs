/*
 * Chat hooks: an init call, and a setter for the member's number and names.
 */
namespace IxraTia.Sante.Services.Interfaces
{
    public interface IPrirarexChatService
    {
        void Init();

        void SetAttributes(string adherentNumber, string adherentLastName, string adherentFirstName);
    }
}
