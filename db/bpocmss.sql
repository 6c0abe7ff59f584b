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

DELIMITER ;
