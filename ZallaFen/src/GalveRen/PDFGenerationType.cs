/*
 * Numbers three generation kinds from 1, so the default value 0 matches no member.
 */
namespace GalveRen {
    public enum PDFGenerationType {
        TypeTextOnly = 1,

        TypeImageOnly = 2,

        TypeImageAndText = 3
    }
}
