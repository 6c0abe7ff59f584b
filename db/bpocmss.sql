-- The BPOCMSS database on MariaDB (standing in for the original SQL Server): tables and the
-- JD_SP_BPOCMSS_* procedures the DAL calls, written to the project's db-design page.
-- A procedure's status (the original's RETURN value) is its last one-column selection.

DELIMITER //

-- ===================================================================== Back office
CREATE TABLE tb_jd_cmss_backoffice (
  BOCODBACK  INT AUTO_INCREMENT PRIMARY KEY,
  BONOMEBACK VARCHAR(100) NOT NULL,
  BOTPSIST   CHAR(1) NOT NULL,
  BOATIVO    CHAR(1) NOT NULL DEFAULT 'S'
)//

CREATE PROCEDURE JD_SP_BPOCMSS_BACKOFFICE_INCLUIR(pNome VARCHAR(100), pTipo CHAR(1))
BEGIN
  INSERT INTO tb_jd_cmss_backoffice (BONOMEBACK, BOTPSIST, BOATIVO) VALUES (pNome, pTipo, 'S');
END//

CREATE PROCEDURE JD_SP_BPOCMSS_BACKOFFICE_ALTERAR(pCodigo INT, pNome VARCHAR(100), pTipo CHAR(1))
BEGIN
  UPDATE tb_jd_cmss_backoffice SET BONOMEBACK = pNome, BOTPSIST = pTipo WHERE BOCODBACK = pCodigo;
END//

CREATE PROCEDURE JD_SP_BPOCMSS_BACKOFFICE_LISTA(pStatus CHAR(1))
BEGIN
  SELECT BOCODBACK, BONOMEBACK, BOTPSIST, BOATIVO FROM tb_jd_cmss_backoffice
   WHERE pStatus = '' OR BOATIVO = pStatus ORDER BY BOCODBACK;
END//

CREATE PROCEDURE JD_SP_BPOCMSS_BACKOFFICE_CONSULTA_CODIGO(pCodigo INT)
BEGIN
  SELECT BOCODBACK, BONOMEBACK, BOTPSIST, BOATIVO FROM tb_jd_cmss_backoffice WHERE BOCODBACK = pCodigo;
END//

-- ===================================================================== Comissionado
CREATE TABLE tb_jd_cmss_comissionado (
  CMCODCOM       INT AUTO_INCREMENT PRIMARY KEY,
  CMNOMECOM      VARCHAR(100) NOT NULL,
  CMCNPJ         VARCHAR(20),
  CMNRBCO        VARCHAR(10),
  CMNRAG         VARCHAR(10),
  CMNRCC         VARCHAR(20),
  CMNRCCDV       VARCHAR(5),
  CMTXIR         DECIMAL(9,4) NOT NULL DEFAULT 0,
  CMTXISS        DECIMAL(9,4) NOT NULL DEFAULT 0,
  CMTPCOM        CHAR(1) NOT NULL DEFAULT '',
  CMCODMASTER    INT NOT NULL DEFAULT 0,
  CMUSUCAD       VARCHAR(50),
  CMDTCAD        DATETIME NOT NULL,
  CMTPCHVPIX     INT NOT NULL DEFAULT 0,
  CMTPCONTA      INT NOT NULL DEFAULT 0,
  CMBLOQPGTO     CHAR(1) NOT NULL DEFAULT 'N',
  CMOBS          VARCHAR(500),
  CMTPFECHAMENTO CHAR(1) NOT NULL DEFAULT '0',
  CMATIVO        CHAR(1) NOT NULL DEFAULT 'S'
)//

CREATE TABLE tb_jd_cmss_comissionado_promotora (
  CPCODBACK  INT NOT NULL REFERENCES tb_jd_cmss_backoffice (BOCODBACK),
  CPCODCOM   INT NOT NULL REFERENCES tb_jd_cmss_comissionado (CMCODCOM),
  CPCODPROM  INT NOT NULL,
  CPNOMEPROM VARCHAR(100),
  PRIMARY KEY (CPCODCOM, CPCODBACK, CPCODPROM)
)//

CREATE PROCEDURE JD_SP_BPOCMSS_COMISSIONADO_INCLUIR_V5(pNome VARCHAR(100), pCnpj VARCHAR(20), pBanco VARCHAR(10),
  pAgencia VARCHAR(10), pConta VARCHAR(20), pDV VARCHAR(5), pTxIR DECIMAL(9,4), pTxISS DECIMAL(9,4), pTipo CHAR(1),
  pCodMaster INT, pLogin VARCHAR(50), pDtCadastro DATETIME, pTpChavePix INT, pTpConta INT, pBloqueia CHAR(1),
  pObs VARCHAR(500), pTpFechamento CHAR(1), OUT pCodigo INT)
BEGIN
  INSERT INTO tb_jd_cmss_comissionado (CMNOMECOM, CMCNPJ, CMNRBCO, CMNRAG, CMNRCC, CMNRCCDV, CMTXIR, CMTXISS, CMTPCOM,
    CMCODMASTER, CMUSUCAD, CMDTCAD, CMTPCHVPIX, CMTPCONTA, CMBLOQPGTO, CMOBS, CMTPFECHAMENTO, CMATIVO)
  VALUES (pNome, pCnpj, pBanco, pAgencia, pConta, pDV, pTxIR, pTxISS, pTipo, pCodMaster, pLogin, pDtCadastro,
    pTpChavePix, pTpConta, pBloqueia, pObs, pTpFechamento, 'S');
  SET pCodigo = LAST_INSERT_ID();
END//

CREATE PROCEDURE JD_SP_BPOCMSS_COMISSIONADO_ALTERAR_V5(pCodigo INT, pNome VARCHAR(100), pCnpj VARCHAR(20),
  pBanco VARCHAR(10), pAgencia VARCHAR(10), pConta VARCHAR(20), pDV VARCHAR(5), pTxIR DECIMAL(9,4), pTxISS DECIMAL(9,4),
  pTipo CHAR(1), pCodMaster INT, pLogin VARCHAR(50), pDtAlteracao DATETIME, pTpChavePix INT, pTpConta INT,
  pBloqueia CHAR(1), pObs VARCHAR(500), pTpFechamento CHAR(1))
BEGIN
  UPDATE tb_jd_cmss_comissionado SET CMNOMECOM = pNome, CMCNPJ = pCnpj, CMNRBCO = pBanco, CMNRAG = pAgencia,
    CMNRCC = pConta, CMNRCCDV = pDV, CMTXIR = pTxIR, CMTXISS = pTxISS, CMTPCOM = pTipo, CMCODMASTER = pCodMaster,
    CMUSUCAD = pLogin, CMDTCAD = pDtAlteracao, CMTPCHVPIX = pTpChavePix, CMTPCONTA = pTpConta,
    CMBLOQPGTO = pBloqueia, CMOBS = pObs, CMTPFECHAMENTO = pTpFechamento
   WHERE CMCODCOM = pCodigo;
END//

CREATE PROCEDURE JD_SP_BPOCMSS_COMISSIONADO_ALTERARSTATUS_V1(pCodigo INT, pStatus CHAR(1))
BEGIN
  UPDATE tb_jd_cmss_comissionado SET CMATIVO = pStatus WHERE CMCODCOM = pCodigo;
END//

CREATE PROCEDURE JD_SP_BPOCMSS_COMISSIONADO_CONSULTA_V6(pCodigo INT)
BEGIN
  SELECT * FROM tb_jd_cmss_comissionado WHERE CMCODCOM = pCodigo;
END//

CREATE PROCEDURE JD_SP_BPOCMSS_COMISSIONADO_LISTA_V5(pStatus CHAR(1))
BEGIN
  SELECT * FROM tb_jd_cmss_comissionado WHERE pStatus = '' OR CMATIVO = pStatus ORDER BY CMNOMECOM, CMCODCOM;
END//

CREATE PROCEDURE JD_SP_BPOCMSS_COMISSIONADO_LISTA_PAG_V6(pNome VARCHAR(100), pCnpj VARCHAR(20), pTipo CHAR(1),
  pStatus CHAR(1), pSomenteQtd CHAR(1), pStartRow INT, pMaxRows INT, OUT pQtd INT)
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE tmp_comissionado_pag AS
    SELECT * FROM tb_jd_cmss_comissionado
     WHERE (IFNULL(pNome, '') = '' OR CMNOMECOM LIKE CONCAT('%', pNome, '%'))
       AND (IFNULL(pCnpj, '') = '' OR CMCNPJ = pCnpj)
       AND (IFNULL(pTipo, '') = '' OR CMTPCOM = pTipo)
       AND (IFNULL(pStatus, '') = '' OR CMATIVO = pStatus);
  SELECT COUNT(*) INTO pQtd FROM tmp_comissionado_pag;
  IF pSomenteQtd = 'N' THEN
    SELECT * FROM tmp_comissionado_pag ORDER BY CMNOMECOM, CMCODCOM LIMIT pStartRow, pMaxRows;
  END IF;
  DROP TEMPORARY TABLE tmp_comissionado_pag;
END//

CREATE PROCEDURE JD_SP_BPOCMSS_COMISSIONADO_LISTA_PROMOTORA_V5(pTipoBackOffice CHAR(1), pCodPromotora INT)
BEGIN
  SELECT * FROM tb_jd_cmss_comissionado c
   WHERE c.CMATIVO = 'S' AND EXISTS (SELECT 1 FROM tb_jd_cmss_comissionado_promotora p
     JOIN tb_jd_cmss_backoffice b ON b.BOCODBACK = p.CPCODBACK
    WHERE p.CPCODCOM = c.CMCODCOM AND p.CPCODPROM = pCodPromotora AND b.BOTPSIST = pTipoBackOffice)
   ORDER BY c.CMNOMECOM, c.CMCODCOM;
END//

CREATE PROCEDURE JD_SP_BPOCMSS_COMISSIONADO_CONSULTA_PROMOTORA_V4(pCodBackOffice INT, pCodPromotora INT)
BEGIN
  SELECT * FROM tb_jd_cmss_comissionado c
   WHERE c.CMATIVO = 'S' AND EXISTS (SELECT 1 FROM tb_jd_cmss_comissionado_promotora p
    WHERE p.CPCODCOM = c.CMCODCOM AND p.CPCODPROM = pCodPromotora AND p.CPCODBACK = pCodBackOffice)
   ORDER BY c.CMNOMECOM, c.CMCODCOM;
END//

CREATE PROCEDURE JD_SP_BPOCMSS_COMISSIONADO_PROMOTORA_INCLUIR_V1(pCodBackOffice INT, pCodComissionado INT,
  pCodPromotora INT, pNomePromotora VARCHAR(100))
BEGIN
  INSERT INTO tb_jd_cmss_comissionado_promotora (CPCODBACK, CPCODCOM, CPCODPROM, CPNOMEPROM)
  VALUES (pCodBackOffice, pCodComissionado, pCodPromotora, pNomePromotora);
END//

CREATE PROCEDURE JD_SP_BPOCMSS_COMISSIONADO_PROMOTORA_EXCLUIR_V1(pCodComissionado INT)
BEGIN
  DELETE FROM tb_jd_cmss_comissionado_promotora WHERE CPCODCOM = pCodComissionado;
END//

CREATE PROCEDURE JD_SP_BPOCMSS_COMISSIONADO_PROMOTORA_CONSULTA_V1(pCodComissionado INT)
BEGIN
  SELECT CPCODBACK, CPCODCOM, CPCODPROM, CPNOMEPROM FROM tb_jd_cmss_comissionado_promotora
   WHERE CPCODCOM = pCodComissionado ORDER BY CPCODBACK, CPCODPROM;
END//

CREATE PROCEDURE JD_SP_BPOCMSS_COMISSIONADO_EXISTE_BACKOFFICE(pCodBackOffice INT)
BEGIN
  SELECT EXISTS (SELECT 1 FROM tb_jd_cmss_comissionado_promotora WHERE CPCODBACK = pCodBackOffice);
END//

CREATE PROCEDURE JD_SP_BPOCMSS_COMISSIONADO_DATASET_CSV_V1(pLogin VARCHAR(50))
BEGIN
  SELECT CMCODCOM AS `Código`, CMNOMECOM AS `Nome`, CMCNPJ AS `CNPJ`,
         CASE CMTPCOM WHEN 'M' THEN 'Master' WHEN 'S' THEN 'Substabelecido' ELSE '' END AS `Tipo`,
         CMCODMASTER AS `Código Master`, CMNRBCO AS `Banco`, CMNRAG AS `Agência`, CMNRCC AS `Conta`, CMNRCCDV AS `DV`,
         CMTXIR AS `Taxa IR`, CMTXISS AS `Taxa ISS`, IF(CMATIVO = 'S', 'Ativo', 'Inativo') AS `Status`,
         IF(CMBLOQPGTO = 'S', 'Sim', 'Não') AS `Bloqueia Pagamento`, CMDTCAD AS `Data de Cadastro`, CMOBS AS `Observações`
    FROM tb_jd_cmss_comissionado ORDER BY CMNOMECOM, CMCODCOM;
END//

DELIMITER ;
