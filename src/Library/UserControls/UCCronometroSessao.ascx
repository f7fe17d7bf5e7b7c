<%@ Control Language="C#" Inherits="Configuracoes.Library.UserControls.UCCronometroSessao" %>
<span style="float: right">Sessão expira em <span id="cronometroSessao"></span></span>
<script type="text/javascript">
    (function () {
        var restante = <%= Session.Timeout * 60 %>;
        function mostra() {
            var m = Math.floor(restante / 60), s = restante % 60;
            document.getElementById('cronometroSessao').innerHTML = m + ':' + (s < 10 ? '0' : '') + s;
            if (restante > 0) restante--;
        }
        mostra();
        setInterval(mostra, 1000);
    })();
</script>
