/*
 * Carries a code count and code text, plus a callback slot that takes a flag and a message text.
 */
namespace MelraLin.Model.PinCode
{
    class EightCodesInputTextModel
    {
        internal delegate void ShowWrongPinCode(bool flag, string contain);
        internal ShowWrongPinCode ShowWrong;

        public int Number { get; set; }
        public string Code { get; set; }

    }
}
