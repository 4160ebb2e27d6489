/*
 * Maps a fixed set of message keys to the Portuguese text shown to the user. Any key not in the
 * switch comes back unchanged, so a missing entry shows the key itself.
 */
namespace appUseEasySettings
{
    public static class ClassLanguages
    {
        // Os textos das mensagens mostradas ao usuário, pela chave
        public static string RetornaMensagem(string sChave)
        {
            switch (sChave)
            {
                case "TransmissaoSucesso":
                    return "Transmissão realizada com sucesso!";
                case "Informacao":
                    return "Informação";
                case "NenhumSucesso":
                    return "Não houve sucesso na transmissão!";
                case "Atencao":
                    return "Atenção";
            }
            return sChave;
        }
    }
}
