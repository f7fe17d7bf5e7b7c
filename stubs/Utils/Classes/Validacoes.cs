// Stand-in for the maker's Utils library: Brazilian CPF/CNPJ check digits and e-mail format.
using System.Linq;
using System.Text.RegularExpressions;

namespace Utils.Classes
{
    public static class Validacoes
    {
        public static bool ValidarCPF(string cpf)
        {
            return DigitosValidos(cpf, 11, new[] { 10, 9, 8, 7, 6, 5, 4, 3, 2 }, new[] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 });
        }

        public static bool ValidarCnpj(string cnpj)
        {
            return DigitosValidos(cnpj, 14, new[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 }, new[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 });
        }

        public static bool ValidarEmail(string email)
        {
            return email != null && Regex.IsMatch(email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        // '.', '-' and '/' are allowed as separators; all-same-digit numbers are refused.
        private static bool DigitosValidos(string numero, int tamanho, int[] pesos1, int[] pesos2)
        {
            string digitos = (numero ?? "").Replace(".", "").Replace("-", "").Replace("/", "").Trim();
            if (digitos.Length != tamanho || !digitos.All(char.IsDigit) || digitos.Distinct().Count() == 1) return false;
            return digitos[tamanho - 2] - '0' == Digito(digitos, pesos1) && digitos[tamanho - 1] - '0' == Digito(digitos, pesos2);
        }

        private static int Digito(string digitos, int[] pesos)
        {
            int soma = pesos.Select((p, i) => p * (digitos[i] - '0')).Sum();
            int resto = soma % 11;
            return resto < 2 ? 0 : 11 - resto;
        }
    }
}
