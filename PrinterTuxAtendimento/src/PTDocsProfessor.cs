namespace PrinterTuxAtendimento {
    /// <summary>
    /// The documents that professors made available; Imprimir queues a released copy of the
    /// selected one for the logged-in user.
    /// </summary>
    public class PTDocsProfessor : PTImpressoes {

        public PTDocsProfessor() : base("Documentos dos Professores",
            "SELECT cod_doc, professor, documento, paginas FROM doc_professor",
            "INSERT INTO impressao (cod_usuario, documento, paginas, liberada) SELECT @cod_usuario, documento, paginas, 1 FROM doc_professor WHERE cod_doc = @codigo",
            "Documento enviado para impressão.") {
        }
    }
}
